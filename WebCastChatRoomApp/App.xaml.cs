using System;
using System.Windows;
using System.Windows.Browser;

namespace WebCastChatRoomApp
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        /// <summary>
        /// "userid", "lessonid" and "endpointaddr" must be present, or the indexer throws.
        /// "tiemout" is optional and uses that exact key.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Page page = new Page();
            page.UserId = e.InitParams["userid"];
            page.LessonId = e.InitParams["lessonid"]; 
            page.EndPointAddr = e.InitParams["endpointaddr"];
            string timeout = e.InitParams.ContainsKey("tiemout") ? e.InitParams["tiemout"] : null;
            if (timeout == null || timeout == "")
            {
                timeout = "120.0";
            }
            // In minutes, written with a dot as the decimal mark whatever the culture.
            page.DuplexTimeout = Convert.ToDouble(timeout, System.Globalization.CultureInfo.InvariantCulture);

            // The properties are set before RootVisual, so they are in place when the page's
            // Loaded handler opens the channel.
            this.RootVisual = page;
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        // If the app is running outside of the debugger then report the exception using
        // the browser's exception mechanism. On IE this will display it a yellow alert 
        // icon in the status bar and Firefox will display a script error.
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {

            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                // For production applications this error handling should be replaced with something that will 
                // report the error to the website and stop the application.
                e.Handled = true;
                // The report is deferred to the dispatcher so it runs after this handler has
                // returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        /// <summary>
        /// 转到浏览器的错误处理过程
        /// </summary>
        /// <param name="e"></param>
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Backslashes are doubled, double quotes become single quotes and each line break
                // becomes a literal \n, so the text fits inside the double-quoted script string
                // below. For example, a"b with a line break becomes a'b\n.
                errorMsg = errorMsg.Replace(@"\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");

                // Throwing inside the page script surfaces the error through the browser's own
                // script error reporting.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (System.Exception)
            {
            }
        }

    }
}
