/*
 * Runs a browser chat client that keeps a polling duplex session to EndPointAddr, joins a lesson,
 * and shows incoming messages and system notices in sp_Content. UserControl_Loaded captures the UI
 * context, starts the heartbeat storyboard and calls InitChannel. The chain then runs factory
 * open, channel open, the JoinChat send, and a receive loop that re-arms itself after each
 * message. Channel callbacks can arrive off the UI thread, so results reach WriteText through
 * uiContext. A failed open, a failed send attempt or a server "@Close" leads back to InitChannel,
 * which builds a fresh factory and channel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace WebCastChatRoomApp
{
    [ScriptableType]
    public partial class Page : UserControl
    {
        /// <summary>
        /// Captured in UserControl_Loaded before InitChannel runs; every callback posts UI work
        /// through it, so it must be set before any channel operation completes.
        /// </summary>
        private SynchronizationContext uiContext;
       
        /// <summary>
        /// Set only once a channel has opened successfully; SendMessage and DoClose use it, and a
        /// reconnect replaces it only after the new channel opens.
        /// </summary>
        IDuplexSessionChannel m_Channel;
       
        IAsyncResult lastReceiveResult;
        
        public Page()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            uiContext = SynchronizationContext.Current;

            uiContext.Post(WriteText, "@正在连接...");

            // SB_Timer is a storyboard used as a repeating timer; its Completed handler sends the
            // heartbeat and restarts it.
            SB_Timer.Begin();

            InitChannel();

        }

        public string LessonId { get; set; }

        public string UserId { get; set; }

        public string EndPointAddr
        {
            get; set;
        }

        /// <summary>
        /// Read by InitChannel as minutes; App sets it from the init parameters, for example 120.0
        /// gives a two-hour inactivity and poll timeout.
        /// </summary>
        public double DuplexTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// 初始化通道工厂
        /// </summary>
        public void InitChannel()
        {
            PollingDuplexHttpBinding binding = new PollingDuplexHttpBinding();
            binding.InactivityTimeout = TimeSpan.FromMinutes(DuplexTimeout);

            PollingDuplexBindingElement element = new PollingDuplexBindingElement();
            element.ClientPollTimeout = TimeSpan.FromMinutes(DuplexTimeout);
            element.InactivityTimeout = TimeSpan.FromMinutes(DuplexTimeout);

            // The binding element goes to BuildChannelFactory through this collection, so its poll
            // and inactivity timeouts are used alongside the binding's own inactivity timeout.
            BindingParameterCollection bpc = new BindingParameterCollection();
            bpc.Add(element);

            IChannelFactory<IDuplexSessionChannel> factory = null;
            factory = binding.BuildChannelFactory<IDuplexSessionChannel>(bpc);
            // Each asynchronous step in this class follows one rule: the caller finishes a step
            // that completed synchronously, and the callback returns early in that case, so each
            // step is completed exactly once.
            IAsyncResult result = factory.BeginOpen(new AsyncCallback(OnOpenCompleteFactory), factory);
            if (result.CompletedSynchronously)
            {
                CompleteOpenFactory(result);
            }
        }

        private void OnOpenCompleteFactory(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            CompleteOpenFactory(result);
        }

        private void CompleteOpenFactory(IAsyncResult result)
        {
            // The factory travels as AsyncState, so this completion works the same whether the
            // caller or the callback reaches it.
            IChannelFactory<IDuplexSessionChannel> factory = (IChannelFactory<IDuplexSessionChannel>)result.AsyncState;
            try
            {
                factory.EndOpen(result);
            }
            catch (Exception)
            {
                // Unreachable server: the notice is shown, and the next send or heartbeat finds no
                // open channel and connects again.
                uiContext.Post(WriteText, "@您已经离线。");
                return;
            }

            // The channel is created only after the factory has opened; its own open completes in
            // CompleteOpenChannel.
            IDuplexSessionChannel channel = factory.CreateChannel(new EndpointAddress(EndPointAddr));
            result = channel.BeginOpen(new AsyncCallback(OnOpenCompleteChannel), channel);
            if (result.CompletedSynchronously)
                CompleteOpenChannel(result);
        }

        /// <summary>
        /// 打开通道回调
        /// </summary>
        /// <param name="result"></param>
        private void OnOpenCompleteChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            CompleteOpenChannel(result);
        }

        private void CompleteOpenChannel(IAsyncResult result)
        {
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
            try
            {
                channel.EndOpen(result);
            }
            catch (Exception)
            {
                uiContext.Post(WriteText, "@您已经离线。");
                return;
            }
            // The channel is stored only after EndOpen succeeds, so SendMessage never sees a
            // channel that is still opening.
            m_Channel = channel;
            List<string> listsend = new List<string>();
            listsend.Add(UserId);
            listsend.Add(LessonId);
            // The join body is a two-entry string list, user id first and lesson id second, sent
            // under the JoinChat action.
            Message m = Message.CreateMessage(channel.GetProperty<MessageVersion>(),
                "Silverlight/IChat/JoinChat", listsend);

            IAsyncResult res1 = channel.BeginSend(m, new AsyncCallback(OnSend), channel);
            if (res1.CompletedSynchronously)
            {
                CompleteOnSend(res1);
            }
            // The first receive is posted right after the join send begins, without waiting for
            // that send to finish.
            ReceiveLoop(channel);

        }

        private void OnSend(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            CompleteOnSend(result);
        }

        private void CompleteOnSend(IAsyncResult result)
        {
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
            channel.EndSend(result);
        }

        /// <summary>
        /// Only failures raised while posting the receive are caught here; they show the offline
        /// notice and start a new connection.
        /// </summary>
        private void ReceiveLoop(IDuplexSessionChannel channel)
        {
            try
            {
                IAsyncResult receiveResult = channel.BeginReceive(new AsyncCallback(OnReceiveComplete), channel);

                if (receiveResult.CompletedSynchronously)
                    CompleteReceive(receiveResult);
            }
            catch (Exception e)
            {
                List<string> notice = new List<string>();
                notice.Add("@您已经离线。");
                // For an "@" notice WriteText reads only the first entry, so this second entry is
                // never shown. This may run on a channel callback thread, so it goes through the
                // UI context.
                notice.Add("NULL");
                uiContext.Post(WriteText, notice);

                //重新连接通道
                InitChannel();
            }

        }

        private void OnReceiveComplete(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            CompleteReceive(result);
        }

        /// <summary>
        /// A non-null message is posted to WriteText and the loop re-arms on the same channel. A
        /// null message, which the channel returns once the session has ended, re-arms nothing, so
        /// receiving stops.
        /// </summary>
        private void CompleteReceive(IAsyncResult result)
        {
            try
            {
                IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
                Message m = channel.EndReceive(result);
                if (m == null)
                {
                }
                else
                {

                    // The body is read as a list of strings, which WriteText handles as either a
                    // notice or a five-entry chat entry.
                    List<string> body = m.GetBody<List<string>>();
                    uiContext.Post(WriteText, body);

                    ReceiveLoop(channel);
                }
                lastReceiveResult = result;

            }
            catch (CommunicationObjectFaultedException e)
            {
                // A faulted channel shows an expired-session notice, and no reconnect is started
                // here. This runs on a channel callback thread, so the notice is added through the
                // UI context.
                uiContext.Post(delegate
                {
                    TextBlock tb = new TextBlock();
                    tb.Width = 215;
                    tb.FontSize = 12;
                    tb.Text = "您的会话已过期，请重新登陆。";
                    tb.TextAlignment = TextAlignment.Center;
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.Foreground = new SolidColorBrush(Color.FromArgb(255, 52, 86, 126));
                    tb.TextWrapping = TextWrapping.Wrap;
                    tb.Margin = new Thickness(0, 0, 0, 0);
                    sp_Content.Children.Add(tb);
                }, null);
            }
        }


        private void WriteText(object text)
        {

            if (text is List<string>)
            {
                List<string> list = (List<string>)text;

                if (list[0].Substring(0, 1) == "@")
                {
                    if (list[0] == "@Close")
                    {
                        DoClose();
                        return;
                    }

                    // Every "@" is removed, not only the leading one, so "@a@b" is shown as "ab".
                    string systemText = list[0].Replace("@", "");
                    TextBlock tb = new TextBlock();
                    tb.Width = 215;
                    tb.FontSize = 12;
                    tb.Text = systemText;
                    tb.TextAlignment = TextAlignment.Center;
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.Foreground = new SolidColorBrush(Color.FromArgb(255, 52, 86, 126));
                    tb.TextWrapping = TextWrapping.Wrap;
                    tb.Margin = new Thickness(0, 0, 0, 0);
                    sp_Content.Children.Add(tb);
                    return;
                }

                StackPanel sp = new StackPanel();
                sp.Height = 35;
                sp.Orientation = Orientation.Horizontal;
                
                //头像
                string imgPath = list[0];

                // With no "/" in the path, lastSlash is -1 and fileName is the whole path.
                int lastSlash = imgPath.LastIndexOf("/");
                string fileName = imgPath.Substring(lastSlash + 1, imgPath.Length - lastSlash - 1);
                // For example, /img/u/default.gif becomes /img/u/default.jpg; other file names are
                // kept as they are.
                if (fileName == "default.gif")
                {
                    imgPath = imgPath.Substring(0, imgPath.LastIndexOf(".")) + ".jpg";
                }
                string imgUrl = Application.Current.Host.Source.AbsoluteUri.Replace(
                    Application.Current.Host.Source.AbsolutePath, imgPath);
                BitmapImage bitmapImage = new BitmapImage(new Uri(imgUrl, UriKind.RelativeOrAbsolute));
                if (bitmapImage != null)
                {
                    Image img = new Image();
                    img.Source = bitmapImage;
                    img.Width = 32;
                    img.Height = 32;
                    img.Cursor = Cursors.Hand;
                    img.MouseLeftButtonUp += new MouseButtonEventHandler(img_MouseLeftButtonUp);
                    // The third entry is the link opened when the avatar or the user name is
                    // clicked.
                    img.Tag = list[2];

                    Border bd = new Border();
                    bd.BorderThickness = new Thickness(1, 1, 1, 1);
                    bd.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 153, 153, 153));
                    bd.Child = img;

                    sp.Children.Add(bd);
                }
                
                //文本
                Grid grid = new Grid();
                grid.Width = 180;
                grid.Height = 32;

                StackPanel spGrid = new StackPanel();
                spGrid.Height = 16;
                spGrid.Orientation = Orientation.Horizontal;
                spGrid.HorizontalAlignment = HorizontalAlignment.Left;
                spGrid.VerticalAlignment = VerticalAlignment.Top;
                spGrid.Margin = new Thickness(5, 0, 0, 0);

                TextBlock tbUserName = new TextBlock();
                tbUserName.Height = 16;
                tbUserName.Foreground = new SolidColorBrush(Color.FromArgb(255, 52, 86, 126));
                tbUserName.FontSize = 12;
                tbUserName.Text = list[1];
                tbUserName.HorizontalAlignment = HorizontalAlignment.Left;
                tbUserName.VerticalAlignment = VerticalAlignment.Top;
                tbUserName.Margin = new Thickness(5, 0, 0, 0);
                tbUserName.Cursor = Cursors.Hand;
                tbUserName.MouseLeftButtonUp += new MouseButtonEventHandler(tb_MouseLeftButtonUp);
                tbUserName.Tag = list[2];

                spGrid.Children.Add(tbUserName);

                TextBlock tbMessage = new TextBlock();
                tbMessage.Height = 16;
                tbMessage.Foreground = new SolidColorBrush(Color.FromArgb(255, 121, 164, 215));
                tbMessage.FontSize = 12;
                tbMessage.Text = "发短消息";
                tbMessage.MouseEnter += new MouseEventHandler(tb_Message_MouseEnter);
                tbMessage.MouseLeave += new MouseEventHandler(tb_Message_MouseLeave);
                tbMessage.Margin = new Thickness(5, 0, 0, 0);
                tbMessage.Cursor = Cursors.Hand;
                tbMessage.MouseLeftButtonUp += new MouseButtonEventHandler(tb_MouseLeftButtonUp);

                imgPath = list[3].Replace("~","");
                imgPath = Application.Current.Host.Source.AbsoluteUri.Replace(
                    Application.Current.Host.Source.AbsolutePath, imgPath);
                tbMessage.Tag = imgPath;

                spGrid.Children.Add(tbMessage);

                grid.Children.Add(spGrid);

                TextBlock tbTime = new TextBlock();
                tbTime.Height = 16;
                tbTime.Foreground = new SolidColorBrush(Color.FromArgb(255, 153, 153, 153));
                tbTime.FontSize = 12;
                // The time comes from the local clock when the entry is shown, and no part is
                // zero-padded, so 9:05:03 appears as 9:5:3.
                string sysTime = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + " " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();
                tbTime.Text = sysTime;
                tbTime.HorizontalAlignment = HorizontalAlignment.Left;
                tbTime.VerticalAlignment = VerticalAlignment.Bottom;
                tbTime.Margin = new Thickness(5, 0, 0, 0);

                Grid.SetRow(tbTime, 0);
                Grid.SetColumn(tbTime, 0);
                grid.Children.Add(tbTime);

                sp.Children.Add(grid);

                sp_Content.Children.Add(sp);

                //文本
                TextBlock tbTalk = new TextBlock();
                tbTalk.Width = 215;
                tbTalk.Foreground = new SolidColorBrush(Color.FromArgb(255, 52, 86, 126));
                tbTalk.FontSize = 12;
                tbTalk.Text = list[4];
                tbTalk.TextWrapping = TextWrapping.Wrap;
                tbTalk.Margin = new Thickness(0, 0, 0, 0);
                tbTalk.TextAlignment = TextAlignment.Center;
                tbTalk.HorizontalAlignment = HorizontalAlignment.Left;
                sp_Content.Children.Add(tbTalk);
            }
            else
            {
                string str = (string)text;

                if (str == "@Close")
                {
                    DoClose();
                    return;
                }

                if (str.Substring(0, 1) == "@")
                {
                    string systemText = str.Replace("@", "");
                    TextBlock tb = new TextBlock();
                    tb.Width = 215;
                    tb.FontSize = 12;
                    tb.Foreground = new SolidColorBrush(Color.FromArgb(255, 52, 86, 126));
                    tb.Text = systemText;
                    tb.TextWrapping = TextWrapping.Wrap;
                    tb.Margin = new Thickness(0, 0, 0, 0);
                    tb.TextAlignment = TextAlignment.Center;
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    sp_Content.Children.Add(tb);
                    return;
                }
            }

            // Only chat entries, and plain strings that do not start with "@", reach here; notices
            // return early, so they neither clear the input nor scroll nor notify the page.
            tb_Input.Text = "";
            sv_Contnet.ScrollToVerticalOffset(sp_Content.ActualHeight);

            // Tells the hosting page's script that a message arrived.
            TellClient();
        }

        private void tb_Message_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            tb.Foreground = new SolidColorBrush(Color.FromArgb(255, 121, 164, 215));
        }

        private void tb_Message_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            tb.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 102, 0));
        }

        /// <summary>
        /// Shared by the user-name and message-link text blocks; each carries its URL in Tag.
        /// </summary>
        private void tb_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            OpenWindow(tb.Tag.ToString());
        }

        private void img_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Image img = sender as Image;
            OpenWindow(img.Tag.ToString());
        }

        private void tb_Message_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                string text = tb_Input.Text;
                if (text != "" && text != null)
                {
                    SendMessage(tb_Input.Text);
                }
            }
        }

        private void SendMessage(string text)
        {
            // Only an open channel sends. In any other state, or with no channel opened yet, this
            // shows the offline notice and builds a new channel.
            if (m_Channel != null && m_Channel.State == System.ServiceModel.CommunicationState.Opened)
            {
                Message m = Message.CreateMessage(m_Channel.GetProperty<MessageVersion>(),
                    "Silverlight/IChat/SayChat", text);

                // Heartbeats and chat text use the same SayChat action; the server receives the
                // text "@heartbeat" as the message body.
                IAsyncResult res = m_Channel.BeginSend(m, new AsyncCallback(OnSend), m_Channel);
                if (res.CompletedSynchronously)
                {
                    CompleteOnSend(res);
                }
                // No receive is posted here: the one armed at join re-arms itself after each
                // message.
            }
            else
            {
                List<string> notice = new List<string>();
                notice.Add("@您已经离线。");
                notice.Add("NULL");
                // Called directly rather than posted, because the UI handlers that reach
                // SendMessage already run on the UI thread.
                WriteText(notice);

                //重新连接通道
                InitChannel();
            }
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            string text = tb_Input.Text;
            if (text != "" && text != null)
            {
                SendMessage(tb_Input.Text);
            }
        }

        /// <summary>
        /// Calls the page's openWindow script function; any failure, such as the function being
        /// absent, is ignored.
        /// </summary>
        private void OpenWindow(string url)
        {
            try
            {
                HtmlPage.Window.Invoke("openWindow", url);
            }
            catch (Exception ex)
            { }
        }

        private void SB_Timer_Completed(object sender, EventArgs e)
        {
            SendMessage("@heartbeat");

            // Stopping before Begin restarts the storyboard from zero, so heartbeats repeat for as
            // long as the control runs.
            SB_Timer.Stop();
            SB_Timer.Begin();
        }

        private void OnCloseChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            CompleteCloseChannel(result);
        }

        private void CompleteCloseChannel(IAsyncResult result)
        {
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
            channel.EndClose(result);

            //重新连接通道
            InitChannel();
        }

        private void DoClose()
        {
            IAsyncResult res = m_Channel.BeginClose(new AsyncCallback(OnCloseChannel), m_Channel);
            if (res.CompletedSynchronously)
            {
                CompleteCloseChannel(res);
            }
        }

        /// <summary>
        /// Public on a ScriptableType class; it calls the page's ReceivedMessage script function,
        /// and any script error is ignored.
        /// </summary>
        public void TellClient()
        {
            try
            {
                HtmlPage.Window.Invoke("ReceivedMessage");
            }
            catch (Exception ex)
            { }
        }


    }
}
