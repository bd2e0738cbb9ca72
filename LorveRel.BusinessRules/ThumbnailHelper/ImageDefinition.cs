/*
 * Holds the fixed list of image file extensions the thumbnail helpers accept and maps each one to
 * the System.Drawing ImageFormat used to save it. The static constructor fills both tables once,
 * before first use.
 */
using System.Collections;
using System.Drawing.Imaging;

namespace LorveRel.BusinessRules.ThumbnailHelper
{
    class ImageDefinition
    {
        /// <summary>
        /// 支持的图片格式
        /// </summary>
        public static string[] SupperFileTypes;

        /// <summary>
        /// 支持的图片格式HASH表，源格式和ImageFormat对应
        /// </summary>
        public static Hashtable SupperImageFormatHashtable;

        static ImageDefinition()
        {
            // Every entry is lower-case with a leading dot, matching the form GetFileTypeName
            // returns.
            SupperFileTypes = new string[] { ".jpe", ".jpeg", ".jpg", ".png", ".bmp", ".gif" };

            SupperImageFormatHashtable = new Hashtable();
            SupperImageFormatHashtable[SupperFileTypes[0]] = ImageFormat.Jpeg;
            SupperImageFormatHashtable[SupperFileTypes[1]] = ImageFormat.Jpeg;
            SupperImageFormatHashtable[SupperFileTypes[2]] = ImageFormat.Jpeg;
            SupperImageFormatHashtable[SupperFileTypes[3]] = ImageFormat.Png;
            SupperImageFormatHashtable[SupperFileTypes[4]] = ImageFormat.Bmp;
            SupperImageFormatHashtable[SupperFileTypes[5]] = ImageFormat.Gif;
        }
    }
}
