/*
 * Asks the hosting web page's script to run its openWindow function with the given URL, swallowing
 * any failure.
 */
using System;
using System.Windows.Browser;

namespace MiraLor
{
    public class HtmlHelper
    {
        public static void OpenWindow(string url)
        {
            try
            {
                HtmlPage.Window.Invoke("openWindow", url);
            }
            catch (Exception) { }
        }
    }
}
