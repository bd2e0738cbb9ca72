/*
 * Drives a five-tab panel whose tabs are images. A click on an inactive tab stores the new state
 * and swaps the clicked tab's picture to its "_h" variant. It also swaps the previous tab back to
 * its plain picture and raises the clicked tab above the others. It then rebuilds the content
 * canvas with one fixed-size picture for the new state. The Loaded handler builds the first
 * picture from the initial state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace MiraLor
{
    public partial class MatchInfo : UserControl
    {
        /// <summary>
        /// Error is the value used when a click came from an image that is none of the five tabs.
        /// It has no content picture.
        /// </summary>
        public enum MatchTabState { MatchInfo = 0, PraiseConfig = 1, MatchProgress = 2, MatchRange = 3, UpdateOrder = 4,Error=5 };
        MatchInfo.MatchTabState m_MatchTabOldState;
            /// <summary>
            /// Starts as MatchInfo, so the Loaded handler shows the MatchInfo picture first.
            /// </summary>
            private MatchInfo.MatchTabState m_MatchTabState = MatchInfo.MatchTabState.MatchInfo;
            /// <summary>
            /// The setter only stores the value. Content and tab pictures change only when
            /// InitMatchTabContent and the enter/leave helpers are called, as the click handler
            /// does.
            /// </summary>
            public MatchInfo.MatchTabState TabState
            {
                get { return m_MatchTabState; }
                set
                {
                    m_MatchTabState = value;
                }
            }
            /// <summary>
            /// Cleared on left-button release.
            /// </summary>
            private bool m_IsDraged = false;
            private Point m_MousePos = new Point();


            #region function
            public MatchInfo()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            InitMatchTabContent(m_MatchTabState);
        }
        /// <summary>
        /// Places one 957x364 picture at the canvas origin. For example, UpdateOrder loads
        /// imgs/UpdateOrderContent.png. For Error, or any value without a case, the canvas is left
        /// empty.
        /// </summary>
        private void InitMatchTabContent(MatchInfo.MatchTabState mts)
        {
            // Clearing first makes a tab switch replace the previous picture instead of stacking
            // on top of it.
            Can_Content.Children.Clear();
            switch (mts)
            {
                case MatchInfo.MatchTabState.MatchInfo:
                    Image image = new Image();
                    image.Source = new BitmapImage(new Uri("imgs/MatchInfoContent.png", UriKind.Relative));
                    image.SetValue(Canvas.LeftProperty, 0.0);
                    image.SetValue(Canvas.TopProperty, 0.0);
                    image.Width = 957;
                    image.Height = 364;
                    Can_Content.Children.Add(image);
            break;
                case MatchInfo.MatchTabState.PraiseConfig:
            Image image2 = new Image();
                image2.Source = new BitmapImage(new Uri("imgs/PraiseConfigContent.png", UriKind.Relative));
                image2.SetValue(Canvas.LeftProperty, 0.0);
                image2.SetValue(Canvas.TopProperty, 0.0);
                image2.Width = 957;
                image2.Height = 364;
                Can_Content.Children.Add(image2);
            break;
                case MatchInfo.MatchTabState.MatchProgress:
            Image image3 = new Image();
                image3.Source = new BitmapImage(new Uri("imgs/MatchProgressContent.png", UriKind.Relative));
                image3.SetValue(Canvas.LeftProperty, 0.0);
                image3.SetValue(Canvas.TopProperty, 0.0);
                image3.Width = 957;
                image3.Height = 364;
                Can_Content.Children.Add(image3);
            break;
                case MatchInfo.MatchTabState.MatchRange:
            Image image4 = new Image();
                image4.Source = new BitmapImage(new Uri("imgs/MatchRangeContent.png", UriKind.Relative));
                image4.SetValue(Canvas.LeftProperty, 0.0);
                image4.SetValue(Canvas.TopProperty, 0.0);
                image4.Width = 957;
                image4.Height = 364;
                Can_Content.Children.Add(image4);
            break;
                case MatchInfo.MatchTabState.UpdateOrder:
            Image image5 = new Image();
                image5.Source = new BitmapImage(new Uri("imgs/UpdateOrderContent.png", UriKind.Relative));
                image5.SetValue(Canvas.LeftProperty, 0.0);
                image5.SetValue(Canvas.TopProperty, 0.0);
                image5.Width = 957;
                image5.Height = 364;
                Can_Content.Children.Add(image5);
            break;
            }
        }
        #endregion function
        #region 事件
        /// <summary>
        /// One handler serves all five tab images. It works out which tab is active now and which
        /// one was clicked, ignores repeat clicks and unknown senders, and then switches.
        /// </summary>
        private void img_Tab_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The switch overwrites this placeholder for every real state. For Error it stays a
            // fresh image that no sender can equal.
            Image img = new Image();
            switch (this.TabState)
            {
                case MatchTabState.MatchInfo:
                    img = img_MatchInfo;
                    break;
                case MatchTabState.PraiseConfig:
                    img = img_PraiseConfig;
                    break;
                case MatchTabState.MatchProgress:
                    img = img_MatchProgress;
                    break;
                case MatchTabState.MatchRange:
                    img = img_MatchRange;
                    break;
                case MatchTabState.UpdateOrder:
                    img = img_UpdateOrder;
                    break;
            }
            
            // A second click on the active tab is ignored, so its picture never gets a second "_h"
            // suffix.
            Image curImage = sender as Image;
            if(curImage == img)
                return;
            // Error is the fallback; if the sender matches none of the five tab images, nothing
            // changes.
            MatchTabState clickedState = MatchInfo.MatchTabState.Error;
            if (curImage == img_MatchInfo)
            {
                clickedState = MatchTabState.MatchInfo;
            }
            if (curImage == img_PraiseConfig)
            {
                clickedState = MatchTabState.PraiseConfig;
            }
            if (curImage == img_MatchProgress)
            {
                clickedState = MatchTabState.MatchProgress;
            }
            if (curImage == img_MatchRange)
            {
                clickedState = MatchTabState.MatchRange;
            }
            if (curImage == img_UpdateOrder)
            {
                clickedState = MatchTabState.UpdateOrder;
            }
            if (clickedState == MatchTabState.Error)
            {
                return;
            }
            // The state is stored before InitMatchTabContent runs, because that method is handed
            // the stored field, not clickedState.
            this.TabState = clickedState;
            this.ImageTabClickEnter(curImage);
            this.ImageTabClickLeave(img);
            this.InitMatchTabContent(m_MatchTabState);
        }

        /// <summary>
        /// Inserts "_h" before the last dot of the current picture's URI, e.g. "a/b.png" becomes
        /// "a/b_h.png". The Source must be a BitmapImage whose URI contains a dot. Z-index 110
        /// lifts the active tab above the inactive ones at 100.
        /// </summary>
        private void ImageTabClickEnter(object sender)
        {
            Image img = (Image)sender;
            String sourceUri = ((BitmapImage)img.Source).UriSource.ToString();

            int index = sourceUri.LastIndexOf(".");
            String source = sourceUri.Substring(0, index) + "_h" + sourceUri.Substring(index, sourceUri.Length - index);
            img.Source = new BitmapImage(new Uri(source, UriKind.Relative));
            ((Image)sender).SetValue(Canvas.ZIndexProperty, 110);
        }
        /// <summary>
        /// Undoes the enter step by dropping the two characters just before the last dot, e.g.
        /// "a/b_h.png" becomes "a/b.png". It assumes the name really ends in "_h". Z-index returns
        /// to 100.
        /// </summary>
        private void ImageTabClickLeave(object sender)
        {
            Image img = (Image)sender;
            String sourceUri = ((BitmapImage)img.Source).UriSource.ToString();

            int index = sourceUri.LastIndexOf(".");
            String source = sourceUri.Substring(0, index - 2) + sourceUri.Substring(index, sourceUri.Length - index);
            img.Source = new BitmapImage(new Uri(source, UriKind.Relative));
            ((Image)sender).SetValue(Canvas.ZIndexProperty, 100);
        }


        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_IsDraged)
            {
                m_IsDraged = false;
            }
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if(m_IsDraged == true)
            {
                return;
            }
        }


        #endregion 事件
        #region event
        /// <summary>
        /// The event is backed by an explicit delegate field that DoingNavigationEnter reads.
        /// </summary>
        private EventHandler navigationEnterHandler;
        public event EventHandler NavigationEnter
        {
            add { navigationEnterHandler += value; }
            remove { navigationEnterHandler -= value; }
        }
        /// <summary>
        /// Copies the delegate to a local first, so an unsubscribe between the null check and the
        /// call cannot leave it null.
        /// </summary>
        private void DoingNavigationEnter()
        {
            EventHandler handler = navigationEnterHandler;
            if (handler != null)
                handler(this, new EventArgs());
        }
        #endregion
    }
}
