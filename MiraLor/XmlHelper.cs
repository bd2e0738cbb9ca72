/*
 * Holds one shared loader that downloads three XML feeds asynchronously with WebClient and parses
 * them with LINQ to XML into public lists. Each Get method starts a download. Its completion
 * handler replaces the matching list and then raises that feed's event, so callers subscribe first
 * and read the list inside their handler. A failed download keeps the previous list and raises no
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Xml;
using System.Net;


namespace MiraLor
{
    public class XmlHelper
    {

        #region object
        /// <summary>
        /// Returns the one instance created by the static field at the end of the class. The
        /// constructor is private.
        /// </summary>
        public static XmlHelper GetInstance()
        {
            return m_Instance;
        }


        #endregion

        #region param
        /// <summary>
        /// Each successful load assigns a new list instead of filling this one, so a reference
        /// taken earlier keeps the old data.
        /// </summary>
        public List<ImageUnit> ImageUnitList = new List<ImageUnit>();
        public List<ImageUnit> MoiveImageUnitList = new List<ImageUnit>();
        public List<NewsContent> NewsList = new List<NewsContent>();
        #endregion
        #region function
        private XmlHelper() { }

        /// <summary>
        /// Each call uses its own WebClient. If two loads of the same feed overlap, whichever
        /// completes last sets the list.
        /// </summary>
        public void GetImgsXmlObject(string source)
        {
            WebClient httpRequest = new WebClient();
            httpRequest.OpenReadCompleted += new OpenReadCompletedEventHandler(OnReadCompleted);
            httpRequest.OpenReadAsync(new Uri(source,UriKind.Relative));
        }
        private void OnReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // On error the list is left unchanged and Finish is never raised.
            if (e.Error != null)
                return;
            XElement root;
            // With CloseInput set, disposing the reader also closes the downloaded response
            // stream.
            using (XmlReader reader = System.Xml.XmlReader.Create(e.Result, new XmlReaderSettings { CloseInput = true }))
                root = XElement.Load(reader);
            // Matches every Customer element, including the root itself if it has that name. A
            // Customer without Pic or Content makes Attribute return null, so reading .Value
            // throws during ToList and the event is not raised.
            IEnumerable<ImageUnit> units =
            from el in root.DescendantsAndSelf("Customer")
            select new ImageUnit
            {
                Source = el.Attribute("Pic").Value,
                Content = el.Attribute("Content").Value
            };
            // ToList runs the deferred query here, so every element is read before subscribers are
            // told.
            this.ImageUnitList = units.ToList();
            DoingFinish();
        }

        public void GetMoiveImgsXmlObject(string source)
        {
            WebClient httpRequest = new WebClient();
            httpRequest.OpenReadCompleted += new OpenReadCompletedEventHandler(OnMoiveImgReadCompleted);
            httpRequest.OpenReadAsync(new Uri(source, UriKind.Relative));
        }
        private void OnMoiveImgReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            if (e.Error != null)
                return;
            XElement root;
            using (XmlReader reader = System.Xml.XmlReader.Create(e.Result, new XmlReaderSettings { CloseInput = true }))
                root = XElement.Load(reader);
            // Same as the image feed, but each Customer must also carry Pic2 and Link attributes.
            IEnumerable<ImageUnit> units =
            from el in root.DescendantsAndSelf("Customer")
            select new ImageUnit
            {
                Source = el.Attribute("Pic").Value,
                Content = el.Attribute("Content").Value,
                Source2 = el.Attribute("Pic2").Value,
                Link = el.Attribute("Link").Value
            };
            this.MoiveImageUnitList = units.ToList();
            DoingMoiveImgFinish();
        }

        public void GetNewsContentXmlObject(string source)
        {
            WebClient httpRequest = new WebClient();
            httpRequest.OpenReadCompleted += new OpenReadCompletedEventHandler(OnNewsContentReadCompleted);
            httpRequest.OpenReadAsync(new Uri(source, UriKind.Relative));
        }
        private void OnNewsContentReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            if (e.Error != null)
                return;
            XElement root;
            using (XmlReader reader = System.Xml.XmlReader.Create(e.Result, new XmlReaderSettings { CloseInput = true }))
                root = XElement.Load(reader);
            // News entries come from TheNews elements and need only a Content attribute.
            IEnumerable<NewsContent> news =
            from el in root.DescendantsAndSelf("TheNews")
            select new NewsContent
            {
                content = el.Attribute("Content").Value
            };
            this.NewsList = news.ToList();
            DoingNewsFinish();
        }
        #endregion

        #region event
        /// <summary>
        /// All three events use the same pattern: an explicit backing field, and a raiser that
        /// copies it to a local before the null check.
        /// </summary>
        private EventHandler finishHandler;
        public event EventHandler Finish
        {
            add { finishHandler += value; }
            remove { finishHandler -= value; }
        }
        private void DoingFinish()
        {
            EventHandler handler = finishHandler;
            if (handler != null)
                handler(this, new EventArgs());
        }
        private EventHandler moiveImgFinishHandler;
        public event EventHandler MoiveImgFinish
        {
            add { moiveImgFinishHandler += value; }
            remove { moiveImgFinishHandler -= value; }
        }
        private void DoingMoiveImgFinish()
        {
            EventHandler handler = moiveImgFinishHandler;
            if (handler != null)
                handler(this, new EventArgs());
        }

        private EventHandler newsFinishHandler;
        public event EventHandler NewsFinish
        {
            add { newsFinishHandler += value; }
            remove { newsFinishHandler -= value; }
        }
        private void DoingNewsFinish()
        {
            EventHandler handler = newsFinishHandler;
            if (handler != null)
                handler(this, new EventArgs());
        }
        #endregion
        #region param
        /// <summary>
        /// Created eagerly on first use of the type; GetInstance always hands out this object.
        /// </summary>
        private static XmlHelper m_Instance = new XmlHelper();
        #endregion
    }
    /// <summary>
    /// One news item, holding the Content attribute of a TheNews element.
    /// </summary>
    public class NewsContent
    {
        private String _content;
        public String content
        {
            get { return _content; }
            set { _content = value; }
        }
    }
}
