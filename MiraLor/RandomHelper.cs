using System;
using System.Text;

namespace MiraLor
{
    /// <summary>
    /// Random numbers for the Welcome drift and the Rain columns, all from one generator on the UI
    /// thread.
    /// </summary>
    public class RandomHelper
    {
        private static Random m_Random = new Random();

        /// <summary>
        /// Characters a Rain column is made of; "-" is not among them, GetSentence adds it.
        /// </summary>
        private const string m_Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        /// <summary>
        /// Offset of one Welcome drift keyframe from the image's place: -10 to 10 px.
        /// </summary>
        public static double GetRNForWel()
        {
            return (m_Random.NextDouble() - 0.5) * 20d;
        }

        /// <summary>
        /// A fraction from 0 up to 1 (not included): Rain's slot pick and a column's opacity.
        /// </summary>
        public static double GetPercent()
        {
            return m_Random.NextDouble();
        }

        /// <summary>
        /// Height in px, 200 to 599, past which a column ends at its next "-".
        /// </summary>
        public static double GetMaxHeight()
        {
            return m_Random.Next(200, 600);
        }

        /// <summary>
        /// Font size 12 to 20. At most 20, so a cell (0.9 of the size) is at most 18 px and a
        /// column fits Rain's 18-px slot.
        /// </summary>
        public static double GetWordSize()
        {
            return m_Random.Next(12, 21);
        }

        /// <summary>
        /// length random characters, about one in eight of them a "-" where WordsUnit may end the
        /// column.
        /// </summary>
        public static string GetSentence(int length)
        {
            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                if (m_Random.Next(8) == 0)
                    sb.Append('-');
                else
                    sb.Append(m_Letters[m_Random.Next(m_Letters.Length)]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A whole number from 0 to sides - 1, e.g. RollDice(1000) for the milliseconds of a delay.
        /// </summary>
        public static int RollDice(int sides)
        {
            return m_Random.Next(sides);
        }
    }
}
