/*
 * Animates a vertical column of characters by chaining three storyboards through their Completed
 * handlers. Timer0 waits a random delay, then starts Timer1. Each Timer1 tick appends one
 * character of a random sentence as a rotated, scaled TextBlock. Once a "-" arrives after the
 * column has grown past a height limit, or the sentence runs out, Timer2 takes over. Timer2 blanks
 * the characters one per tick, and when it is done the cycle restarts with new random settings.
 * Clearing IsCanPlay ends the chain at the next completion.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MiraLor
{
    public partial class WordsUnit : UserControl
    {
        /// <summary>
        /// Rolled once per control. InitObject does not reroll it, so every cycle uses the same
        /// height limit.
        /// </summary>
        private double _MaxHeight = RandomHelper.GetMaxHeight();
        private string _words = "";
        private double wordsize = 0;
        private int _spIndex = 0;
        private double _opacity = 0;
        private bool _isCanPlay = true;
        public bool IsCanPlay 
        {
            get { return _isCanPlay; }
            // Setting false immediately clears the column and rerolls settings. Setting true does
            // not restart anything; BeginTimer must be called.
            set { _isCanPlay = value; if (!_isCanPlay) { InitObject(); } }
        }

        public WordsUnit()
        {
            InitializeComponent();
        }

        public void BeginTimer()
        {
            InitObject();
            SB_Timer0.Begin();
        }
        /// <summary>
        /// Rerolls size, opacity and sentence and rewinds both indexes. The start delay is
        /// RollDice(5) seconds plus RollDice(1000) milliseconds.
        /// </summary>
        private void InitObject()
        {
            wordsize = RandomHelper.GetWordSize();
            _opacity = RandomHelper.GetPercent();
            _words = RandomHelper.GetSentence(120);
            _wordIndex = 0;
            _spIndex = 0;
            _opacity = RandomHelper.GetPercent();
            sp_words.VerticalAlignment = VerticalAlignment.Top;
            sp_words.Children.Clear();
            SB_Timer0.BeginTime = new TimeSpan(0, 0, 0, RandomHelper.RollDice(5), RandomHelper.RollDice(1000));
        }

        private void SB_Timer0_Completed(object sender, EventArgs e)
        {
            if (!IsCanPlay)
                return;
            SB_Timer1.Begin();
        }

        private void SB_Timer1_Completed(object sender, EventArgs e)
        {
            string letter = GetWord();
            
            if (!IsCanPlay)
                return;
            // "-" is never displayed; it only marks where the column may stop once it is taller
            // than _MaxHeight. A null letter means the sentence is used up.
            if ((sp_words.ActualHeight > _MaxHeight && letter == "-") ||letter==null )
            {
                SB_Timer2.Begin();
                return;
            }
            if (letter != "-")
            {
                TextBlock tmp = new TextBlock();
                tmp.Text = letter;
                tmp.FontSize = wordsize;
                tmp.Opacity = _opacity;
                tmp.VerticalAlignment = VerticalAlignment.Top;
                tmp.HorizontalAlignment = HorizontalAlignment.Left;
                tmp.TextAlignment = TextAlignment.Left;
                tmp.TextWrapping = TextWrapping.Wrap;
                tmp.Foreground = new SolidColorBrush(Color.FromArgb(255, 169, 169, 169));
                tmp.FontFamily = new FontFamily("Arial");
                tmp.Width = wordsize;
                tmp.Height = wordsize * 0.9;
                TransformGroup tg = new TransformGroup();
                RotateTransform rt = new RotateTransform();
                rt.CenterY = 0;
                rt.CenterX = 0;
                rt.Angle = 90;
                tg.Children.Add(rt);
                ScaleTransform st = new ScaleTransform();
                // ActualWidth and ActualHeight are still 0 here because the block has not been
                // laid out, so the 1.5x scale is about the top-left corner, like the 90-degree
                // rotation.
                st.CenterX = tmp.ActualWidth / 2;
                st.CenterY = tmp.ActualHeight / 2;
                st.ScaleX = 1.5;
                st.ScaleY = 1.5;
                tg.Children.Add(st);
                tmp.RenderTransform = tg;
                sp_words.Children.Add(tmp);
            }
            SB_Timer1.Begin();
        }
        /// <summary>
        /// Blanks the text of one block per tick instead of removing it, so the column keeps its
        /// size while it fades out. When _spIndex reaches the child count, a new cycle starts if
        /// play is still allowed.
        /// </summary>
        private void SB_Timer2_Completed(object sender, EventArgs e)
        {
            if (sp_words.Children.Count <= _spIndex)
            {
                if (IsCanPlay)
                {
                    BeginTimer();
                }
                return;
            }
            ((TextBlock)sp_words.Children[_spIndex]).Text = "";
            _spIndex++;
            SB_Timer2.Begin();
        }

        private int _wordIndex = 0;
        /// <summary>
        /// Returns the next single character, or null for an empty sentence or once the index
        /// reaches Length - 1. The last character is therefore never returned: "ab-c" yields "a",
        /// "b", "-" and then null.
        /// </summary>
        private string GetWord()
        {
            if (_words.Length == 0 || _wordIndex == _words.Length - 1)
            {
                return null;
            }
            string rWord = _words.Substring(_wordIndex, 1);
            _wordIndex++;
            return rWord;

        }

    }
}
