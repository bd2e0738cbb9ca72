/*
 * Root page that links the welcome screen, default page, navigation bar, match info, movie and
 * rain controls through events. Startup runs as a chain. When the welcome screen closes, the
 * default page and rain are shown; signals from the default page then collapse the welcome screen
 * and bring in the navigation bar. After that, each StateChanged from the navigation bar rebuilds
 * SB_ControlChange with one-second slides of 980 units. Its Completed handler hides the panel that
 * left and sets the default page's visibility for the new state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MiraLor {
    public partial class Page : UserControl

    {
        public Page() {
            InitializeComponent();
           
        }
        #region   窗口加载
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            
           
            // Handlers are attached only once Loaded fires, so events raised by child controls
            // before then are not handled here.
            Control_Welcome.Close += Control_Welcome_Close;
            Control_DefaultPage.NavigationEnter+=Control_NavigationEnter;
            Control_DefaultPage.KidHeadEnter += Control_DefaultPage_KidHeadEnter;
            Control_Navigation.StateChanged += Control_Navigation_StateChanged;
            Control_DefaultPage.EnterBtnClicked += Control_DefaultPage_EnterBtnClicked;
            Control_Welcome.KidHeadEnter += Control_Welcome_KidHeadEnter;
        }

        private void Control_Welcome_KidHeadEnter(object sender, EventArgs e) {
            this.Control_DefaultPage.SB_KidHeadIn.Begin();
        }

        private void Control_DefaultPage_EnterBtnClicked(object sender, EventArgs e) {
            this.Control_Welcome.WelcomeLeave();
        }
        #endregion

        #region 导航动画
        private void Control_Navigation_StateChanged(object sender, EventArgs e) {
            if (this.Control_Navigation.State == this.Control_Navigation.OldState) {
                return;
            }
            // The shared storyboard is stopped and emptied before reuse, so animations from the
            // previous switch are not run again.
            this.SB_ControlChange.Stop();
            this.SB_ControlChange.Children.Clear();
            DoubleAnimation panelIn = new DoubleAnimation();
            DoubleAnimation defaultPageIn = new DoubleAnimation();
            DoubleAnimation panelOut = new DoubleAnimation();
            DoubleAnimation defaultPageOut = new DoubleAnimation();
            
            panelIn.Duration = new TimeSpan(0, 0, 0, 1, 0);
            panelOut.Duration = new TimeSpan(0, 0, 0, 1, 0);
            defaultPageIn.Duration = new TimeSpan(0, 0, 0, 1, 0);
            defaultPageOut.Duration = new TimeSpan(0, 0, 0, 1, 0);
            // Incoming elements slide from X = -980 to 0 and outgoing ones from 0 to 980, each
            // over one second.
            defaultPageIn.From = -980;
            defaultPageIn.To = 0;
            panelIn.From = -980;
            panelIn.To = 0;
            panelOut.From = 0;
            panelOut.To = 980;
            defaultPageOut.From = 0;
            defaultPageOut.To = 980;

            // All four animations drive the TranslateTransform at index 3 of the target's
            // TransformGroup, so every animated control needs such a group with a
            // TranslateTransform in that slot.
            Storyboard.SetTargetProperty(panelIn, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            Storyboard.SetTargetProperty(panelOut, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            Storyboard.SetTargetProperty(defaultPageIn, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            Storyboard.SetTargetProperty(defaultPageOut, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));

            // defaultPageIn brings DefaultPage back and defaultPageOut pushes it out. Only entering
            // or leaving Movie uses them, because Info is shown over DefaultPage.
            Storyboard.SetTarget(defaultPageIn, this.Control_DefaultPage);
            Storyboard.SetTarget(defaultPageOut, this.Control_DefaultPage);
            // For the new state, Info slides MatchInfo in over a visible DefaultPage, Movie slides
            // Movie in and pushes DefaultPage out, and Default only shows DefaultPage.
            switch (this.Control_Navigation.State) {
                   
                case Navigation.NavigationState.Default:
                    this.Control_DefaultPage.Visibility = Visibility.Visible;
                    break;

                case Navigation.NavigationState.Info:
                    Storyboard.SetTarget(panelIn, this.Control_MatchInfo);
                    this.Control_MatchInfo.Visibility = Visibility.Visible;
                    this.Control_DefaultPage.Visibility = Visibility.Visible;
                    break;

                case Navigation.NavigationState.Movie:
                    Storyboard.SetTarget(panelIn, this.Control_Movie);
                    this.Control_Movie.Visibility = Visibility.Visible;
                    this.SB_ControlChange.Children.Add(defaultPageOut);
                    break;

                case Navigation.NavigationState.Register:
                    // Register on either side returns before Begin, so no transition runs.
                    return;

                default:
                    break;
            }

            switch (this.Control_Navigation.OldState) {
                case Navigation.NavigationState.Default:
                    // Leaving Default switches the default page logo off;
                    // SB_ControlChange_Completed switches it back on when Default is entered
                    // again.
                    this.Control_DefaultPage.SetLogo(false);
                    break;

                case Navigation.NavigationState.Info:
                    Storyboard.SetTarget(panelOut, this.Control_MatchInfo);
                    break;

                case Navigation.NavigationState.Movie:
                    Storyboard.SetTarget(panelOut, this.Control_Movie);
                    this.SB_ControlChange.Children.Add(defaultPageIn);
                    break;
                case Navigation.NavigationState.Register:
                    return;

            }

            // panelIn and panelOut get a target only for non-Default states, so they are added only then.
            if (this.Control_Navigation.State != Navigation.NavigationState.Default) {
                this.SB_ControlChange.Children.Add(panelIn);
            }

            if (this.Control_Navigation.OldState != Navigation.NavigationState.Default) {
                this.SB_ControlChange.Children.Add(panelOut);

            }
            // Example: Info to Movie starts defaultPageOut, panelIn on Movie and panelOut on
            // MatchInfo; Movie to Default starts only defaultPageIn and panelOut on Movie.
            this.SB_ControlChange.Begin();

        }
        #endregion 
        // 用户导航栏的enter事件
        private void Control_NavigationEnter(object sender, EventArgs e) {
            this.Control_Navigation.SetNavEnter();
        }
        private void Control_DefaultPage_KidHeadEnter(object sender, EventArgs e) {
            // Raised from DefaultPage.SetBegin, so the welcome screen is collapsed as the default
            // page starts.
            this.Control_Welcome.Visibility=Visibility.Collapsed;
        }
        // 欢迎LOGO动画结束
        private void Control_Welcome_Close(object sender, EventArgs e) {
            // Assigning State runs the navigation setter but raises no StateChanged, so no slide
            // transition starts here; only DefaultPage, rain and the background storyboard begin.
            this.Control_DefaultPage.Visibility = Visibility.Visible;
           this.Control_Rain.Visibility=Visibility.Visible;
            this.Control_Navigation.State = Navigation.NavigationState.Default;
            this.Control_Rain.SetBegin(true);
            this.Control_DefaultPage.SetBegin();
            this.SB_ImgBGIn.Begin();
        }

        private void SB_ControlChange_Completed(object sender, EventArgs e) {
            // Once the slides finish, the panel that left is collapsed; it stayed visible until
            // now so its slide-out could be seen.
            switch (this.Control_Navigation.OldState) {
                case Navigation.NavigationState.Default:
                    this.Control_DefaultPage.Visibility = Visibility.Visible;
                    break;

                case Navigation.NavigationState.Info:
                    this.Control_MatchInfo.Visibility = Visibility.Collapsed;

                    break;

                case Navigation.NavigationState.Movie:
                    this.Control_Movie.Visibility = Visibility.Collapsed;
                    break;

                case Navigation.NavigationState.Register:
                    break;
            }

            // DefaultPage stays visible under Info but is collapsed for Movie, because in that
            // case it was slid out.
            switch (this.Control_Navigation.State) {
                case Navigation.NavigationState.Default:
                    this.Control_DefaultPage.Visibility = Visibility.Visible;
                    this.Control_DefaultPage.SetLogo(true);
                    break;

                case Navigation.NavigationState.Info:
                    this.Control_DefaultPage.Visibility = Visibility.Visible;
                    
                    break;

                case Navigation.NavigationState.Movie:
                    this.Control_DefaultPage.Visibility = Visibility.Collapsed;
                    break;

                case Navigation.NavigationState.Register:
                    break;
            }
        }
      
    }
}
