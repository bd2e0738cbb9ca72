/*
 * Runs the welcome screen's animated intro and outro for 11 images (img_0 to img_10) and 16
 * rectangles (rect_0 to rect_15) named in the XAML. On Loaded it asks the XmlHelper singleton to
 * load "MiraLor_1.xml", and its Finish event drives the intro. Each image gets its bitmap and
 * random drift key frames, all 27 elements get a scale-up storyboard, KidHeadEnter is raised, and
 * the storyboards start. Once all 27 report completion, the drift storyboards SB_img_0 to
 * SB_img_10 start. A click on btn_Enter builds scale-down storyboards for the same 27 elements,
 * and their completion raises Close.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Browser;


namespace MiraLor
{
    public partial class Welcome : UserControl
    {
        /// <summary>
        /// Storyboards built at runtime, kept so they can all be started in one loop; each is also
        /// stored in LayoutRoot.Resources under an "SB_Enter_" or "SB_Leave_" key.
        /// </summary>
        List<Storyboard> m_EnterSBList = new List<Storyboard>();
        List<Storyboard> m_LeaveSBList = new List<Storyboard>();
        /// <summary>
        /// Divisor that turns an element's Width into a scale duration in seconds: a Width of 80
        /// gives 1 s, and 40 gives 0.5 s.
        /// </summary>
        double m_Speed = 80;
        /// <summary>
        /// Moment, in seconds from Begin, at which every enter or leave scale animation finishes,
        /// because each one's BeginTime is this value minus its own duration.
        /// </summary>
        double m_EnterSBDuration = 1.5;//秒
        /// <summary>
        /// Decides whether the drift storyboards start once the intro finishes;
        /// SetImageDriftPlayState stores it.
        /// </summary>
        bool m_IsSbCanPlay = true;
        /// <summary>
        /// Count the Completed events of the enter and leave storyboards up to 27, which is the 11
        /// images plus the 16 rectangles.
        /// </summary>
        int m_EnterSBCompleteCount = 0;
        int m_LeaveSBCompleteCount = 0;
        public Welcome()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Finish handler is attached before the load request, so a Finish raised while the
        /// request runs is still received.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            XmlHelper.GetInstance().Finish += new EventHandler(WelcomeXmlHelper_Finish);
            XmlHelper.GetInstance().GetImgsXmlObject("MiraLor_1.xml");
        }

        /// <summary>
        /// Mirrors the enter pass: it builds one leave storyboard per element, in the same order
        /// and for the same names as WelcomeXmlHelper_Finish.
        /// </summary>
        public void WelcomeLeave()
        {

            for (int i = 0; i <= 10; i++)
            {
                Image img = ImageRoot.FindName("img_" + i) as Image;
                CreatLeaveStroyBoard("img_" + i,img);
            }

            for (int i = 0; i <= 15; i++)
            {
                Rectangle rect = ImageRoot.FindName("rect_" + i) as Rectangle;
                CreatLeaveStroyBoard("rect_" + i,rect);
            }
            // SB_ImageRootLeave runs together with the per-element storyboards, and its own
            // Completed handler also raises Close.
            SB_ImageRootLeave.Begin();
            for (int i = 0; i < m_LeaveSBList.Count; i++)
            {
                m_LeaveSBList[i].Begin();
            }
        }

        #region WelcomeXmlHelper_Finish
        /// <summary>
        /// FindName results are used without null checks, so the XAML must define img_0 to img_10
        /// and rect_0 to rect_15.
        /// </summary>
        void WelcomeXmlHelper_Finish(object sender, EventArgs e)
        {
            for (int i = 0; i <= 10; i++)
            {
                Image img = ImageRoot.FindName("img_" + i) as Image;
                // Image i takes entry i of ImageUnitList, so the loaded list needs at least 11
                // entries.
                img.Source = XmlHelper.GetInstance().ImageUnitList[i].bitmapImage;
                // Passing "SB_img_3" makes CompleteStoryBoard look up "Da_SB_img_3_Left" and
                // "Da_SB_img_3_Top"; the drift is centred on the image's current Canvas position.
                CompleteStoryBoard("SB_img_" + i, (double)img.GetValue(Canvas.LeftProperty), (double)img.GetValue(Canvas.TopProperty));

                CreatEnterStroyBoard("img_" + i,img);
            }



            for (int i = 0; i <= 15; i++)
            {
                Rectangle rect = ImageRoot.FindName("rect_" + i) as Rectangle;
                CreatEnterStroyBoard("rect_" + i,rect);
            }
            // KidHeadEnter is raised after every enter storyboard exists but before any has begun.
            DoingKidHeadEnter();

            for (int i = 0; i < m_EnterSBList.Count; i++)
            {
                m_EnterSBList[i].Begin();
            }

        }
        #endregion

        #region event

        private void SB_ImageRootEnter_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The leave sequence can raise Close from here and also from LeaveSB_Completed, and a
        /// subscriber gets each call.
        /// </summary>
        private void SB_ImageRootLeave_Completed(object sender, EventArgs e)
        {
            ToColse();
        }

        //每个Image进入动画播放完成执行的方法，全部完成后启动背景Image的动画;
        //完成后还原m_EnterSBCompleteCount;
        private void EnterSB_Completed(object sender, EventArgs e)
        {
            m_EnterSBCompleteCount++;

            // Only the 27th completion starts the drift; resetting the counter to zero lets a
            // later pass count from scratch.
            if (m_EnterSBCompleteCount == 27)
            {
                SetImageDriftPlayState(m_IsSbCanPlay);
                m_EnterSBCompleteCount = 0;
            }
        }

        private void LeaveSB_Completed(object sender, EventArgs e)
        {
            m_LeaveSBCompleteCount++;

            // The counter is reset before Close is raised, so a handler that starts another leave
            // pass counts from zero.
            if (m_LeaveSBCompleteCount == 27)
            {
                m_LeaveSBCompleteCount = 0;
                ToColse();
            }
        }

        /// <summary>
        /// Restarts whichever storyboard raised the event, so any storyboard wired to this handler
        /// plays again each time it ends.
        /// </summary>
        private void SB_img_Completed(object sender, EventArgs e)
        {
            (sender as Storyboard).Begin();
        }
        #endregion

        #region Click Event
        private void btn_Enter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The drift storyboards are not stopped here, so the images keep moving while they
            // scale away. The button takes one click: WelcomeLeave runs once.
            btn_Enter.IsHitTestVisible = false;
            SB_ImageRootEnter.Pause();
            WelcomeLeave();
        }
        #endregion

        #region other Function
        /// <summary>
        /// Passing false only stores the flag; drift storyboards already running are not stopped
        /// here.
        /// </summary>
        public void SetImageDriftPlayState(bool isPlay)
        {
            m_IsSbCanPlay = isPlay;
            if (m_IsSbCanPlay)
            {
                for (int i = 0; i <= 10; i++)
                {
                    // The SB_img_i storyboards are resolved by x:Name, so each must be declared in
                    // this control's XAML.
                    Storyboard sb = this.FindName("SB_img_" + i) as Storyboard;
                    sb.Begin();
                }
            }
        }

        //创建storyboard
        public void CreatStoryBoard(string storyboardName, string targetName, double left, double top, FrameworkElement element)
        {
            string xaml = "<Storyboard xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" \r\n" +
                    "                          xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" \r\n" +
                    "                          x:Name=\"" + storyboardName + "\">\r\n" +
                    "                  <DoubleAnimationUsingKeyFrames Storyboard.TargetName=\"" + targetName + "\"\r\n" +
                    "                                                 RepeatBehavior=\"Forever\"\r\n" +
                    "                                                 Storyboard.TargetProperty=\"(Canvas.Left)\">\r\n" +
                    "                      <SplineDoubleKeyFrame KeyTime=\"00:00:00.5\"\r\n" +
                    "                                            Value=\"" + (RandomHelper.GetRNForWel() + left) + "\" />\r\n" +
                    "                      <SplineDoubleKeyFrame KeyTime=\"00:00:01\"\r\n" +
                    "                                            Value=\"" + (RandomHelper.GetRNForWel() + left) + "\" />\r\n" +
                    "                      <SplineDoubleKeyFrame KeyTime=\"00:00:01.5\"\r\n" +
                    "                                            Value=\"" + (RandomHelper.GetRNForWel() + left) + "\" />\r\n" +
                    "                      <SplineDoubleKeyFrame KeyTime=\"00:00:02\"\r\n" +
                    "                                            Value=\"" + (RandomHelper.GetRNForWel() + left) + "\" />\r\n" +
                    "                  </DoubleAnimationUsingKeyFrames>\r\n" +
                    "                  <DoubleAnimationUsingKeyFrames Storyboard.TargetName=\"" + targetName + "\"\r\n" +
                    "                                                 RepeatBehavior=\"Forever\"\r\n" +
                    "                                                 Storyboard.TargetProperty=\"(Canvas.Top)\">\r\n" +
                    "                      <SplineDoubleKeyFrame KeyTime=\"00:00:00.5\"\r\n" +
                    "                                            Value=\"" + (RandomHelper.GetRNForWel() + top) + "\" />\r\n" +
                    "                      <SplineDoubleKeyFrame KeyTime=\"00:00:01\"\r\n" +
                    "                                            Value=\"" + (RandomHelper.GetRNForWel() + top) + "\" />\r\n" +
                    "                      <SplineDoubleKeyFrame KeyTime=\"00:00:01.5\"\r\n" +
                    "                                            Value=\"" + (RandomHelper.GetRNForWel() + top) + "\" />\r\n" +
                    "                      <SplineDoubleKeyFrame KeyTime=\"00:00:02\"\r\n" +
                    "                                            Value=\"" + (RandomHelper.GetRNForWel() + top) + "\" />\r\n" +
                    "                  </DoubleAnimationUsingKeyFrames>\r\n" +
                    "              </Storyboard>";
            Storyboard sb = System.Windows.Markup.XamlReader.Load(xaml) as Storyboard;
        }


        //完成storyboard
        public void CompleteStoryBoard(string name, double left, double top)
        {
            // Appends four key frames to each axis without clearing existing ones, so a second
            // call for the same name adds four more frames at the same times.
            DoubleAnimationUsingKeyFrames xFrame = this.FindName("Da_" + name + "_Left") as DoubleAnimationUsingKeyFrames;
            DoubleAnimationUsingKeyFrames yFrame = this.FindName("Da_" + name + "_Top") as DoubleAnimationUsingKeyFrames;

            // The frames fall every 1.5 s up to 6 s, which makes one pass of the drift last six
            // seconds.
            KeyTime t1 = KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 1, 500));
            KeyTime t2 = KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 3, 0));
            KeyTime t3 = KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 4, 500));
            KeyTime t4 = KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 6, 0));

            // Each frame value is the base coordinate plus a fresh RandomHelper.GetRNForWel()
            // result, so every image gets its own path and the X and Y offsets differ.
            SplineDoubleKeyFrame xchild0 = new SplineDoubleKeyFrame()
            {
                Value = RandomHelper.GetRNForWel() + left,
            };
            xchild0.SetValue(DoubleKeyFrame.KeyTimeProperty, t1);
            xFrame.KeyFrames.Add(xchild0);

            SplineDoubleKeyFrame xchild1 = new SplineDoubleKeyFrame()
            {
                Value = RandomHelper.GetRNForWel() + left,
            };
            xchild1.SetValue(DoubleKeyFrame.KeyTimeProperty, t2);
            xFrame.KeyFrames.Add(xchild1);

            SplineDoubleKeyFrame xchild2 = new SplineDoubleKeyFrame()
            {
                Value = RandomHelper.GetRNForWel() + left,
            };
            xchild2.SetValue(DoubleKeyFrame.KeyTimeProperty, t3);
            xFrame.KeyFrames.Add(xchild2);

            SplineDoubleKeyFrame xchild3 = new SplineDoubleKeyFrame()
            {
                Value = RandomHelper.GetRNForWel() + left,
            };
            xchild3.SetValue(DoubleKeyFrame.KeyTimeProperty, t4);
            xFrame.KeyFrames.Add(xchild3);


            SplineDoubleKeyFrame ychild0 = new SplineDoubleKeyFrame()
            {
                Value = RandomHelper.GetRNForWel() + top,
            };
            ychild0.SetValue(DoubleKeyFrame.KeyTimeProperty, t1);
            yFrame.KeyFrames.Add(ychild0);

            SplineDoubleKeyFrame ychild1 = new SplineDoubleKeyFrame()
            {
                Value = RandomHelper.GetRNForWel() + top,
            };
            ychild1.SetValue(DoubleKeyFrame.KeyTimeProperty, t2);
            yFrame.KeyFrames.Add(ychild1);

            SplineDoubleKeyFrame ychild2 = new SplineDoubleKeyFrame()
            {
                Value = RandomHelper.GetRNForWel() + top,
            };
            ychild2.SetValue(DoubleKeyFrame.KeyTimeProperty, t3);
            yFrame.KeyFrames.Add(ychild2);

            SplineDoubleKeyFrame ychild3 = new SplineDoubleKeyFrame()
            {
                Value = RandomHelper.GetRNForWel() + top,
            };
            ychild3.SetValue(DoubleKeyFrame.KeyTimeProperty, t4);
            yFrame.KeyFrames.Add(ychild3);



        }

        //创建进入动画
        public void CreatEnterStroyBoard(string name,FrameworkElement element)
        {
            DoubleAnimation scaleAnimationX = new DoubleAnimation();//出现的Image是从Scale（0.0，0.0）Scale(1.0，1.0)
            DoubleAnimation scaleAnimationY = new DoubleAnimation();
            // The element needs an explicit Width, because the duration comes straight from it.
            double duration = element.Width / m_Speed;//计算出每个Image的执行时间;

            Duration durationTiem = new Duration(TimeSpan.FromSeconds(duration));
            scaleAnimationX.Duration = durationTiem;
            scaleAnimationY.Duration = durationTiem;
            
            Storyboard storyB = new Storyboard();
            storyB.Duration = durationTiem;//出现项目的时间从最长时间的项目开始播放
            // A 120-wide element gets 1.5 s and begins at 0 s, and an 80-wide one gets 1 s and
            // begins at 0.5 s, so both reach full size at 1.5 s.
            storyB.BeginTime = TimeSpan.FromSeconds(m_EnterSBDuration - duration);

            storyB.Children.Add(scaleAnimationX);
            storyB.Children.Add(scaleAnimationY);

            Storyboard.SetTarget(scaleAnimationX, element);
            Storyboard.SetTarget(scaleAnimationY, element);

            // The element's RenderTransform must be a TransformGroup whose first child is a
            // ScaleTransform, or these paths do not resolve.
            Storyboard.SetTargetProperty(scaleAnimationX, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)"));
            Storyboard.SetTargetProperty(scaleAnimationY, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)"));
            // Only To is set, so each scale runs from the element's current scale value up to 1.
            scaleAnimationX.To = 1;
            scaleAnimationY.To = 1;

            storyB.Completed += new EventHandler(EnterSB_Completed);
            // ResourceDictionary.Add rejects duplicate keys, so these enter storyboards can be
            // built only once per control.
            LayoutRoot.Resources.Add("SB_Enter_"+name, storyB);
            m_EnterSBList.Add(storyB);
        }

        //创建离开动画
        public void CreatLeaveStroyBoard(string name,FrameworkElement element)
        {
            // Uses the same duration and BeginTime rule as the enter animation, so every element
            // shrinks to nothing at the 1.5 s mark.
            DoubleAnimation scaleAnimationX = new DoubleAnimation();
            DoubleAnimation scaleAnimationY = new DoubleAnimation();
            double duration = element.Width / m_Speed;
            Duration durationTiem = new Duration(TimeSpan.FromSeconds(duration));
            scaleAnimationX.Duration = durationTiem;
            scaleAnimationY.Duration = durationTiem;
            Storyboard storyB = new Storyboard();
            storyB.Duration = durationTiem;
            storyB.BeginTime = TimeSpan.FromSeconds(m_EnterSBDuration - duration);

            storyB.Children.Add(scaleAnimationX);
            storyB.Children.Add(scaleAnimationY);

            Storyboard.SetTarget(scaleAnimationX, element);
            Storyboard.SetTarget(scaleAnimationY, element);

            Storyboard.SetTargetProperty(scaleAnimationX, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)"));
            Storyboard.SetTargetProperty(scaleAnimationY, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)"));
            // Only To is set, so the shrink starts from whatever scale each element has when
            // WelcomeLeave is called.
            scaleAnimationX.To = 0;
            scaleAnimationY.To = 0;

            storyB.Completed += new EventHandler(LeaveSB_Completed);
            // Resource keys must be unique, so WelcomeLeave may run only once per control (the enter
            // button takes one click), because each run adds the same "SB_Leave_" keys.
            LayoutRoot.Resources.Add("SB_Leave_" + name, storyB);
            m_LeaveSBList.Add(storyB);
        }
        #endregion

        #region Close
        public event EventHandler Close;
        /// <summary>
        /// Copying the delegate to a local first means a handler removed after the null check
        /// cannot cause a null call.
        /// </summary>
        private void ToColse()
        {
            EventHandler methodEvent = Close;
            if (methodEvent != null)
            {
                methodEvent(this, EventArgs.Empty);
            }
        }
        #endregion

        #region KidHeadEnter
        public event EventHandler KidHeadEnter;
        /// <summary>
        /// Uses the same local-copy pattern as ToColse and passes this control as the sender.
        /// </summary>
        private void DoingKidHeadEnter()
        {
            EventHandler methodEvent = KidHeadEnter;
            if (methodEvent != null)
            {
                methodEvent(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
