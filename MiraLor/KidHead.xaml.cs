/*
 * WPF user control that plays storyboard animations and raises events for its owner. SetBegin
 * shows image4 and starts Storyboard1, whose completion raises SrotyBoardComplete. SB_Arrow
 * restarts from its own Completed handler while isArrow is true, so it loops until
 * setArrowPlay(false). A left-button release stops that loop and raises EnterBtnClicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace MiraLor
{
    public partial class KidHead : UserControl
    {
        /// <summary>
        /// Read on each SB_Arrow completion; clearing it ends the loop after the current pass.
        /// </summary>
        private bool isArrow;

        public KidHead()
        {
            InitializeComponent();
        }


        public bool IsArrowPlay
        {
            get { return isArrow; }
            set { isArrow = value; }
        }

        public void SetBegin()
        {
            this.image4.Opacity = 1;
            Storyboard1.Begin();
        }
        private void Storyboard1_Completed(object sender, EventArgs e)
        {
            FinishSrotyBoardComplete();
        }
       public void SetLogo(bool isEnter)
        {
            if (isEnter)
                SB_LogoIn.Begin();
            else
                SB_LogoLeave.Begin();
        }

        public event EventHandler SrotyBoardComplete;
        void FinishSrotyBoardComplete()
        {
            if (SrotyBoardComplete != null)
                SrotyBoardComplete(this, EventArgs.Empty);
        }


        private void SB_Arrow_Completed(object sender, EventArgs e)
        {
            if (IsArrowPlay)
                SB_Arrow.Begin();
        }

        public void setArrowPlay(bool isCanPlay)
        {
            IsArrowPlay = isCanPlay;
            // Passing false does not stop a pass already running; it only prevents the next
            // restart.
            if (IsArrowPlay)
               SB_Arrow.Begin();
        }

        private void image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Cleared before raising the event, so handlers already find IsArrowPlay false.
            setArrowPlay(false);
            EnterBtnClick();
        }
        public event EventHandler EnterBtnClicked;
        void EnterBtnClick()
        {
            if (EnterBtnClicked != null)
                EnterBtnClicked(this, EventArgs.Empty);
        }
    }
}
