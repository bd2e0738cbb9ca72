/*
 * Hosts the KidHead control and passes its signals on as its own events. Handlers are attached
 * only on Loaded, so KidHead events are not forwarded before that. When the KidHead storyboard
 * completes, NavigationEnter is raised. When its enter button is clicked, SB_KidHeadIn is paused
 * and EnterBtnClicked is raised. SetBegin shows KidHead and raises KidHeadEnter before starting
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace MiraLor {
    public partial class DefaultPage : UserControl {
        public DefaultPage() {
            
            InitializeComponent();
           
          
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            Control_KidHead.SrotyBoardComplete+=Control_KidHead_SrotyBoardComplete;
            Control_KidHead.EnterBtnClicked += Control_KidHead_EnterBtnClicked;
        }

        private void Control_KidHead_EnterBtnClicked(object sender, EventArgs e) {
            SB_KidHeadIn.Pause();
            EnterBtnClick();
        }
       

        
        #region   进Enter刀妹
        public event EventHandler EnterBtnClicked;
        private void EnterBtnClick() {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation; the other raise
            // methods here use the same pattern.
            EventHandler handler = this.EnterBtnClicked;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        private void Control_KidHead_SrotyBoardComplete(object sender, EventArgs e) {
            DoingNavigationEnter();
          
        }

        public void SetBegin() {
            this.Control_KidHead.Visibility=Visibility.Visible;
            // KidHeadEnter is raised before KidHead.SetBegin, so listeners hear of it before the
            // head starts.
            DoingKidHeadEnter();
            this.Control_KidHead.SetBegin();
        }
        public void SetLogo(Boolean isEnter) {
            Control_KidHead.SetLogo(isEnter);
        }
        #endregion 

        #region 刀妹Enter SB  运行完毕后发送消息
        public event EventHandler NavigationEnter;
        private void DoingNavigationEnter() {
            EventHandler handler = this.NavigationEnter;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        #region 刀妹KidHead 进场时发送消息
        public event EventHandler KidHeadEnter;
        private void DoingKidHeadEnter() {
            EventHandler handler = this.KidHeadEnter;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        private void SB_KidHeadIn_Completed(object sender, EventArgs e) {
            // Once the head has slid in, the arrow animation on KidHead is switched on.
            Control_KidHead.setArrowPlay(true);
        }

        public void setKidHeadIn() {
            this.SB_KidHeadIn.Begin();
        }
    }
}
