using System;
using System.Windows.Media.Imaging;

namespace MiraLor
{
    /// <summary>
    /// One Customer entry of XmlHelper's lists. Source and Source2 are image paths relative to the
    /// application, such as "imgs/wel_0.png"; Source2 and Link are set for the movie list only.
    /// </summary>
    public class ImageUnit
    {
        public String Source { get; set; }

        public String Content { get; set; }

        public String Source2 { get; set; }

        public String Link { get; set; }

        /// <summary>
        /// A new BitmapImage of Source on every read, so each Image gets its own.
        /// </summary>
        public BitmapImage bitmapImage
        {
            get { return new BitmapImage(new Uri(this.Source, UriKind.Relative)); }
        }
    }
}
