/*
 * Checks uploaded image file names against the tables in ImageDefinition and builds unique storage
 * names. GetSupportImageFormat runs ValidateSuppertFileType before reading the hashtable.
 * CreateNewFileName appends the given extension to a timestamp-plus-GUID name.
 */
using System;
using System.Drawing.Imaging;
using System.IO;

namespace LorveRel.BusinessRules.ThumbnailHelper
{
    class ImageExtensionHelper
    {
        /// <summary>
        /// 获取上载文件的类型名称
        /// </summary>
        /// <param name="fileName">文件名称或文件路径</param>
        /// <returns></returns>
        public static string GetFileTypeName(string fileName)
        {
            if (!CheckIsExistFileTypeName(fileName))
            {
                throw new ArgumentException("文件没有扩展名");
            }

            // Lower-casing makes the result match the lower-case keys of
            // SupperImageFormatHashtable, e.g. "Photo.JPG" gives ".jpg".
            return Path.GetExtension(fileName).ToLower();
        }

        /// <summary>
        /// 检查文件名称是否存在扩展名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool CheckIsExistFileTypeName(string fileName)
        {
            // Needs a dot after the first character, so "a.png" passes while ".png" and "png"
            // fail.
            if (fileName.LastIndexOf('.') > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 验证用户上载的文件类型是否被程序受支持
        /// </summary>
        /// <param name="fileExt">上载文件类型</param>
        /// <returns></returns>
        public static bool ValidateSuppertFileType(string fileExt)
        {
            bool isExist = false;

            foreach (string currentExt in ImageDefinition.SupperFileTypes)
            {
                // The comparison ignores case, so ".PNG" is accepted here.
                if (currentExt.Equals(fileExt, StringComparison.OrdinalIgnoreCase))
                {
                    isExist = true;
                    break;
                }
            }

            return isExist;
        }

        /// <summary>
        /// 获取当前文件类型对应的Image格式
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public static ImageFormat GetSupportImageFormat(string fileType)
        {
            if (!ValidateSuppertFileType(fileType))
            {
                throw new Exception("当前图片格式不被支持");
            }

            // The hashtable lookup uses the exact key, so it expects the lower-case extension that
            // GetFileTypeName produces.
            return (ImageFormat)ImageDefinition.SupperImageFormatHashtable[fileType];
        }

        /// <summary>
        /// 创建一个唯一格式的文件类型
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public static string CreateNewFileName(string fileType)
        {
            return MakeRandomName() + fileType;
        }

        public static void ValidateSavePathAndCreate(string fileSavePath)
        {
            if (!Directory.Exists(fileSavePath))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(fileSavePath);
            }
        }

        /// <summary>
        /// 创建一个随机名称
        /// </summary>
        /// <returns></returns>
        private static string MakeRandomName()
        {
            string tempName = Guid.NewGuid().ToString();
            string[] newGUIDs = tempName.Split('-');
            // The result is a 14-digit timestamp plus the last GUID group of 12 hex characters, 26
            // characters in all. The GUID part keeps names made in the same second distinct.
            return DateTime.Now.ToString("yyyyMMddhhmmss") + newGUIDs[4];
        }
    }
}
