/*
 * Fills a canvas with 40 falling-word columns when the control loads and lets a caller start or
 * pause them together. Each column is a WordsUnit placed at a distinct horizontal slot, and
 * SetBegin switches its play flag through BeginWordsTimer or a matching loop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace MiraLor
{
    public partial class Rain : UserControl
    {
        #region Members

        /// <summary>
        /// Left offsets already taken, so no two columns share a slot.
        /// </summary>
        List<Double> LineLeftList = new List<double>();

        private Boolean m_IsSBCanPlay = true;

        Boolean isPlayed = false;

        #endregion


        public Rain()
        {
            InitializeComponent();            
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            AddLine();
        }

        #region Function

        public void AddLine()
        {
            // Forty columns are created, each through GetTheLine's unique-slot search.
            for (int j = 0; j < 40; j++)
            {
                AddTheLine();
            }
           
        }

        public WordsUnit GetTheLine()
        {
            WordsUnit wordsUnit = new WordsUnit();

            // Snaps a random fraction to a multiple of 18 across the 962-wide span; for example,
            // 0.5 gives 26.72, which rounds to 27, for a left of 486.
            double dLeft = Convert.ToInt32(RandomHelper.GetPercent() * 962d / 18d) * 18d;


            // Redraws until the slot is unused; taken slots are never removed.
            while (LineLeftList.Contains(dLeft))
            {
                dLeft = Convert.ToInt32(RandomHelper.GetPercent() * 962d / 18d) * 18d;
            }

            LineLeftList.Add(dLeft);

            wordsUnit.SetValue(Canvas.LeftProperty, dLeft);

            // Every column starts just above the top edge; stacking order is random.
            wordsUnit.SetValue(Canvas.TopProperty, -4d);

            wordsUnit.SetValue(Canvas.ZIndexProperty, RandomHelper.RollDice(100));

            return wordsUnit;
        }

        public void AddTheLine()
        {
            WordsUnit dLine = GetTheLine();

            Can_MatrixWords.Children.Add(dLine);            
        }

        public void BeginWordsTimer()
        {
            WordsUnit w = new WordsUnit();

            for (int i = 0; i < Can_MatrixWords.Children.Count; i++)
            {
                // Only children whose exact runtime type is WordsUnit are started; other canvas
                // children are skipped.
                if (Can_MatrixWords.Children[i].GetType() == w.GetType())
                {
                    WordsUnit wu = Can_MatrixWords.Children[i] as WordsUnit;                    

                    wu.IsCanPlay = true;

                    wu.BeginTimer();
                }
            }
        }

        public void SetBegin(Boolean isPlay)
        {           
                m_IsSBCanPlay = isPlay;
                // True sets each unit's flag and restarts its timer through BeginWordsTimer.
                if (m_IsSBCanPlay)
                {
                    if (!isPlayed)
                    {
                        isPlayed = true;
                    }

                    BeginWordsTimer();
                }
                else
                {
                    // False only clears each unit's IsCanPlay flag and does not call any timer
                    // method.
                    WordsUnit w = new WordsUnit();
                    for (int i = 0; i < Can_MatrixWords.Children.Count; i++)
                    {
                        if (Can_MatrixWords.Children[i].GetType() == w.GetType())
                        {

                            WordsUnit wu = Can_MatrixWords.Children[i] as WordsUnit;
                            wu.IsCanPlay = false;
                        }
                    }
                }
            }


        #endregion
    }

}
