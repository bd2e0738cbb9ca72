/*
 * Loads the movie list from "MiraLor_2.xml" through the XmlHelper singleton and, once XmlHelper
 * raises its finish event, fills sp_Movie with one picture-over-caption panel per movie. Each
 * picture keeps its ImageUnit in Tag, so the same three mouse handlers serve all pictures: hover
 * shows Source2, leaving restores Source, and a click passes Link to HtmlHelper.OpenWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace MiraLor
{
    public partial class Movie : UserControl
    {
        public Movie()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is attached before the load is asked for, so a finish event raised while
            // GetMoiveImgsXmlObject is still running still reaches this control.
            XmlHelper.GetInstance().MoiveImgFinish += Movie_MoiveImgFinish;
            XmlHelper.GetInstance().GetMoiveImgsXmlObject("MiraLor_2.xml");
        }

        /// <summary>
        /// Shows each movie of MoiveImageUnitList as its picture over its Content, in one row.
        /// The picture carries its ImageUnit in Tag for the mouse handlers.
        /// </summary>
        private void Movie_MoiveImgFinish(object sender, EventArgs e)
        {
            // Clearing first means a repeated finish event replaces the row instead of appending a
            // second copy of every movie.
            sp_Movie.Children.Clear();
            foreach (ImageUnit unit in XmlHelper.GetInstance().MoiveImageUnitList)
            {
                Image img = new Image();
                // bitmapImage builds a new BitmapImage on each read, so no two Images share one.
                img.Source = unit.bitmapImage;
                img.Width = 180;
                img.Height = 135;
                img.Cursor = Cursors.Hand;
                img.Tag = unit;
                img.MouseEnter += new MouseEventHandler(img_MouseEnter);
                img.MouseLeave += new MouseEventHandler(img_MouseLeave);
                img.MouseLeftButtonUp += new MouseButtonEventHandler(img_MouseLeftButtonUp);

                TextBlock tb = new TextBlock();
                tb.Width = 180;
                tb.FontSize = 12;
                tb.Text = unit.Content;
                tb.TextWrapping = TextWrapping.Wrap;

                StackPanel sp = new StackPanel();
                sp.Margin = new Thickness(5, 5, 5, 5);
                sp.Children.Add(img);
                sp.Children.Add(tb);
                sp_Movie.Children.Add(sp);
            }
        }

        /// <summary>
        /// Source2 is the highlighted picture, shown while the mouse is over the movie.
        /// </summary>
        private void img_MouseEnter(object sender, MouseEventArgs e)
        {
            Image img = (Image)sender;
            img.Source = new BitmapImage(new Uri(((ImageUnit)img.Tag).Source2, UriKind.Relative));
        }

        private void img_MouseLeave(object sender, MouseEventArgs e)
        {
            Image img = (Image)sender;
            // Reading bitmapImage again gives a fresh image of Source, undoing the Source2 swap
            // made on enter.
            img.Source = ((ImageUnit)img.Tag).bitmapImage;
        }

        private void img_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Image img = (Image)sender;
            HtmlHelper.OpenWindow(((ImageUnit)img.Tag).Link);
        }
    }
}
