/*
 * Static helpers for chat text and window placement. ProcessText replaces full URLs, then goo.gl
 * links, then hexadecimal character references with Constants.ReplaceMark, in that order, on a
 * copy of the input. The two Form extensions set a form's icon from the entry executable and place
 * one form beside another.
 */
namespace LanteRex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using MIROVIA;
    using MIROVIA.Chat.Properties;

    internal static class Utils
    {

        public static String ProcessText(String input)
        {
            var rv = input;

            // clear urls
            var urlRx =
                new Regex(
                    @"\b(?:(?:(?:http|ftp)s?):\/\/|www\.)(?:\S+(?::\S*)?@)?(?:(?:25[0-5]|" +
            @"2[0-4][0-9]|[0-1]?[0-9][0-9]?)(?:\.(?:25[0-5]|2[0-4][0-9]|[0-1]?[0-9][0-9]?))" +
            @"{3}|(?:(?:[a-z\u0080-\uffff0-9]-?)*[a-z\u0080-\uffff0-9]+)(?:\.(?:[a-z\u0080" +
            @"-\uffff0-9]-?)*[a-z\u0080-\uffff0-9]+)*(?:\.(?:[a-z\u0080-\uffff]{2,})))(?::\d" +
            @"{2,5})?(?:\/[^\s]*)?\b");

            rv = urlRx.Replace(rv, Constants.ReplaceMark);


            var shortUrlRx = new Regex(@"(\bgoo\.gl\/[^\s]*)\b");

            rv = shortUrlRx.Replace(rv, Constants.ReplaceMark);
            // remove emojis
            var emojiRx = new Regex(@"(&#x[0-9A-Fa-f]+;)");
            // Matches are handled from last to first, so editing at a later index leaves the
            // indexes of earlier matches valid.
            foreach (
                Match mm in emojiRx.Matches(rv).OfType<Match>().Reverse()
                )
            {
                rv = rv.Remove(mm.Index, mm.Length);
                // For "ab&#x1F600;" the match has 9 characters, so recalOff is 1. The reference
                // becomes one mark, and a second mark goes before "b", which gives "a", mark, "b",
                // mark. Math.Max keeps the index at zero or above near the start of the text.
                int recalOff = mm.Length - 8;
                rv = rv.Insert(mm.Index, Constants.ReplaceMark);
                rv = rv.Insert(Math.Max(0, mm.Index - recalOff), Constants.ReplaceMark);
            }


            return rv;
        }
        
        
        public static void ApplyEntryAssamblyIcon(this Form form)
        {
            form.Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
        }

        /// <summary>
        /// Puts docker's top edge level with anchor's and its left edge 10 pixels past anchor's
        /// right edge. An anchor at (100, 50) with a width of 300 places docker at (410, 50).
        /// </summary>
        public static void DockForm(this Form docker, Form anchor)
        {
            Point anchorPt = anchor.Location;
            anchorPt.Offset(anchor.Width + 10, 0);
            docker.Location = anchorPt;
        }
    }

}
