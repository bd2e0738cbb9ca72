/*
 * Navigation bar that tracks which of four sections is chosen and animates between them. A click
 * on a menu image picks a target state, stores the current state as OldState and then assigns
 * State. The State setter swaps the left image, plays the up storyboard of the new section and the
 * down storyboard of the old one. StateChanged is then raised so the hosting page can slide
 * panels. Hover handlers swap each image for an _h variant, and on load the text block is filled
 * with the latest news entry from XmlHelper.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace MiraLor {
    public partial class Navigation : UserControl {
        public Navigation() {
            InitializeComponent();
          
        }
        
       
        /// <summary>
        /// No click path in this class selects Register; its images open a page instead.
        /// </summary>
        public enum NavigationState {
            Default,
            Info,
            Movie,
            Register,
        };

        private NavigationState m_State;
        private NavigationState m_OldState;
        private NavigationState m_StateTemp;
        public NavigationState State {
            get {
                return m_State;
            }
            // The setter relies on m_OldState already holding the previous state, so callers must
            // assign OldState first; it never updates m_OldState itself and does not raise
            // StateChanged.
            set {
                this.m_State = value;
              
                this.can_default.Visibility = Visibility.Visible;
                this.can_info.Visibility = Visibility.Visible;
                this.can_movie.Visibility = Visibility.Visible;
                this.can_register.Visibility = Visibility.Visible;
               
                BitmapImage bitmapImage;
                // Default shows News.png at (16, 3) sized 410 by 144; every other state shows
                // logo_nav.png at (8, 56) sized 322 by 109.
                switch (this.m_State) {
                    case NavigationState.Default:
                         bitmapImage = new BitmapImage(new Uri("imgs" + "/" + "News.png", UriKind.Relative));
                        this.img_default.Source = bitmapImage;
                        this.img_default.SetValue(Canvas.LeftProperty, (double)16);
                        this.img_default.SetValue(Canvas.TopProperty, (double)3);
                        this.img_default.Width = 410;
                        this.img_default.Height = 144;
                      
                      
                        break;

                    default:

                         bitmapImage = new BitmapImage(new Uri("imgs" + "/" + "logo_nav.png", UriKind.Relative));
                        this.img_default.Source = bitmapImage;
                        this.img_default.SetValue(Canvas.LeftProperty, (double)8);
                        this.img_default.SetValue(Canvas.TopProperty, (double)56);
                        this.img_default.Width = 322;
                        this.img_default.Height = 109;
                      
                       
                        break;
                }

                // The news text is shown only in Default; each other state hides it and plays its
                // own up storyboard.
                switch (this.m_State) {
                    case NavigationState.Default:
                        this.tb_Content.Visibility = Visibility.Visible;
                       
                        break;

                    case NavigationState.Info:
                        this.SB_InfoUp.Begin();
                        this.tb_Content.Visibility = Visibility.Collapsed;
                        break;

                    case NavigationState.Movie:
                        this.SB_MovieUp.Begin();
                        this.tb_Content.Visibility = Visibility.Collapsed;
                        break;

                    case NavigationState.Register:
                        this.SB_RegUp.Begin();
                        this.tb_Content.Visibility = Visibility.Collapsed;
                        break;

                    default:
                        break;
                }

                // The previous section plays its down storyboard, and leaving Default plays none.
                // Example: Info to Movie runs SB_MovieUp here and SB_InfoDown below.
                switch (this.m_OldState) {
                    case NavigationState.Default:
                     
                        break;

                    case NavigationState.Info:
                        this.SB_InfoDown.Begin();
                        break;

                    case NavigationState.Movie:
                        this.SB_MovieDowm.Begin();
                      
                        break;

                    case NavigationState.Register:
                        this.SB_RegDown.Begin();
                       
                        break;

                    default:
                        break;
                }

            }
        }
        public NavigationState OldState {
            get {
                return this.m_OldState;
            }
            set {
                this.m_OldState = value;
            }
        }
      
        #region SB动画
      
        private void Image_MouseEnter(object sender, MouseEventArgs e) {
            Image img = (Image)sender;

            // The hover image is found by inserting _h before the last dot of the current relative
            // URI, so imgs/News.png becomes imgs/News_h.png.
            String sourceUri = ((BitmapImage)img.Source).UriSource.ToString();
            int i = sourceUri.LastIndexOf(".");
            String source = sourceUri.Substring(0, i) + "_h" + sourceUri.Substring(i, sourceUri.Length - i); ;

            img.Source = new BitmapImage(new Uri(source, UriKind.Relative));


        }

        private void Image_MouseLeave(object sender, MouseEventArgs e) {
            Image img = (Image)sender;

            String sourceUri = ((BitmapImage)img.Source).UriSource.ToString();
            int i = sourceUri.LastIndexOf(".");
            // Drops the two characters just before the last dot, undoing Image_MouseEnter:
            // imgs/News_h.png becomes imgs/News.png. It relies on the enter handler having added
            // _h first.
            String source = sourceUri.Substring(0, i - 2) + sourceUri.Substring(i, sourceUri.Length - i); ;
            img.Source = new BitmapImage(new Uri(source, UriKind.Relative));
        }

        #endregion

        // 设置导航菜单的切换模式
        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            Image img = sender as Image;
            switch (img.Name) {
                case "img_default":
                    this.m_StateTemp = NavigationState.Default;
                    break;

                case "img_register":
                    // Register images open an external page through HtmlHelper and return without
                    // changing any state.
                    HtmlHelper.OpenWindow("http://www.microsoft.com/");
                    return;
                    

                case "img_movie":
                    this.m_StateTemp = NavigationState.Movie;
                    break;

                case "img_info":
                    this.m_StateTemp = NavigationState.Info;
                    break;

                case "img_default_bg":
                    this.m_StateTemp = NavigationState.Default;
                    break;

                case "img_register_bg":
                    HtmlHelper.OpenWindow("http://www.microsoft.com/");
                    return;
                    

                case "img_movie_bg":
                    this.m_StateTemp = NavigationState.Movie;
                    break;

                case "img_info_bg":
                    this.m_StateTemp = NavigationState.Info;
                    break;

                default:
                    break;
            }
            // Clicking the current section does nothing; an unmatched name leaves m_StateTemp at
            // its last value, which this check then compares.
            if (this.m_StateTemp == this.m_State) {
                return;
            }

            // OldState must be set before State, because the State setter reads it to pick the
            // down storyboard; StateChanged is raised last, so listeners see both values already
            // updated.
            this.OldState = this.State;
            this.State = this.m_StateTemp;
            this.ChangeState();
        }

        private void SB_Leave_Completed(object sender, EventArgs e) {
            // Hides the bar, applies the pending state and raises StateChanged; OldState is left
            // as it was.
            this.Visibility = Visibility.Collapsed;
            this.State = this.m_StateTemp;
           
            ChangeState();
        }

        // 设置导航菜单的enter事件
        public void SetNavEnter() {
            this.Visibility = Visibility.Visible;
            this.SB_Enter.Begin();
        }

        #region  设置Navigation的state - 发送State事件
        public event EventHandler StateChanged;
        private void ChangeState() {
            if (this.StateChanged != null) {
                this.StateChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {

            // Subscribing before the request means the finish event is caught even if loading
            // completes at once.
            XmlHelper.GetInstance().NewsFinish += Navigation_NewsFinish;
            XmlHelper.GetInstance().GetNewsContentXmlObject("MiraLor_3.xml");
        }

        private void Navigation_NewsFinish(object sender, EventArgs e) {
            // Shows the content of the last entry in NewsList, so the list must hold at least one
            // item when NewsFinish fires.
            String str = XmlHelper.GetInstance().NewsList[XmlHelper.GetInstance().NewsList.Count-1].content;
            // The stored text marks line breaks with a backslash followed by n, so a\nb becomes a
            // and b on separate lines.
            str=str.Replace("\\n",Environment.NewLine);
            this.tb_Content.Text = str;
          
        }

        
    }
}
