using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LanteRex;
using System.Drawing;
using MIROVIA.Chat.Controls;

namespace LanteRex
{
    public class ChatFormatter
    {
        static bool _adminsMode;

        static Font _timeFont;

        static bool _showTime;
        static string _timeFormat;

        static Regex rexexParser;
        static Font _loginFont;
        static Font _defaultTextFont;

        static Color _defaultTextColor;
        static Color _quoteColor;

        static string _chatLogin;

        static TimeSpan _timeLag;
        static float _timeWidth;

        static Color _loginColor;
        static Color _timeColor;
        static Color _quoteTextColor;
        static Font _quoteTextFont;

        static Color _bgColor;

        static ChatFormatter()
        {

            rexexParser = new Regex(@"(https?://[^\s^\""]+|tiker:[^\s^\""]+)", RegexOptions.Multiline);
            QuoteColor = Color.Yellow;
            ShowTime = true;
            TimeFormat = " {0:HH:mm}";
            TimeLag = DateTime.Now - DateTime.UtcNow;
            LoginFont = new Font("Arial", 10, FontStyle.Bold);
            TimeFont = new Font("Arial", 6f, FontStyle.Regular);
            DefaultTextFont = new Font("Arial", 9);
            TimeColor = Color.Black;
            QuoteTextColor = TimeColor;
            QuoteTextFont = DefaultTextFont;

            BGColor = Color.FromArgb(96, 178, 224);
        }
        internal static void OnChanged()
        {
            if (Changed != null)
            {
                Changed();
            }

        }
        public static event Action Changed;
        public static bool AdminsMode
        {
            get
            {
                return _adminsMode;
            }
            set
            {
                _adminsMode = value;

            }
        }
        public static bool ShowTime
        {
            get
            {
                return _showTime;
            }
            set
            {
                _showTime = value;

            }
        }
        public static string TimeFormat
        {
            get
            {
                return _timeFormat;
            }
            set
            {
                _timeFormat = value;

            }
        }

        public static Font TimeFont
        {
            get
            {
                return _timeFont;
            }
            set
            {
                _timeFont = value;



                using (Bitmap b = new Bitmap(500, 100))
                using (Graphics e = Graphics.FromImage(b))

                    TimeWidth = e.MeasureString(string.Format(TimeFormat, DateTime.Now), value).Width + 10;
            }
        }
        public static Font LoginFont
        {
            get
            {
                return _loginFont;
            }
            set
            {
                _loginFont = value;

            }
        }

        public static Font DefaultTextFont
        {
            get
            {
                return _defaultTextFont;
            }
            set
            {
                _defaultTextFont = value;


            }
        }
        public static Color DefaultTextColor
        {
            get
            {
                return _defaultTextColor;
            }
            set
            {
                _defaultTextColor = value;

            }
        }
        public static Color QuoteColor
        {
            get
            {
                return _quoteColor;
            }
            set
            {
                _quoteColor = value;

            }
        }

        public static string ChatLogin
        {
            get
            {
                return _chatLogin;
            }
            set
            {
                _chatLogin = value;

            }
        }
        public static TimeSpan TimeLag
        {
            get
            {
                return _timeLag;
            }
            set
            {
                _timeLag = value;
            }
        }


        public static float TimeWidth
        {
            get
            {
                return _timeWidth;
            }
            set
            {
                _timeWidth = value;

            }
        }
        public static Color LoginColor
        {
            get
            {
                return _loginColor;
            }
            set
            {
                _loginColor = value;

            }
        }
        public static Color TimeColor
        {
            get
            {
                return _timeColor;
            }
            set
            {
                _timeColor = value;
            }
        }
       public static Color  QuoteTextColor
        {
            get
            {
                return _quoteTextColor;
            }
            set
            {
                _quoteTextColor = value;

            }
        }
       public static Font QuoteTextFont
       {
           get
           {
               return _quoteTextFont;
           }
           set
           {
               _quoteTextFont = value;
           }
       }
       public static Color BGColor
       {
           get
           {
               return _bgColor;
           }
           set
           {
               _bgColor = value;
           }
       }
        public string GetTimeString(GTAChatRecord record)
        {           
            return string.Format(TimeFormat, record.Time+TimeLag);
        }
        public void insertText(RichTextBoxEx chat, GTAChatRecord record)
        {
            chat.ReadOnly = false;

            var init_pos = chat.TextLength;
            var prev = DefaultTextFont;

            var matches = rexexParser.Matches(record.Text);
            var prev_match = 0;
            var offset = init_pos;
            var sb = new StringBuilder(500);
          
    
            while (prev_match < record.Text.Length)
            {
            
                var m = getMatch(matches, prev_match);
                if (m != null)
                {

                   chat.SelectionStart = offset + chat.TextLength - init_pos;
                    chat.SelectionLength = 0;



                   chat.SelectedText = sb.ToString();
                    sb.Clear();
              

                    if (m.Value[0] == '=')
                    {
                        var mm = m.Value.Substring(1, m.Value.Length - 2).ToUpper();
                        chat.InsertLink(mm, "http://google.com/search?q=" + mm, offset + (chat.TextLength - init_pos));
                        prev_match += m.Value.Length;
                    }
                    else
                    {
                        chat.InsertLink(m.Value, m.Value, offset + (chat.TextLength - init_pos));
                        prev_match += m.Value.Length;
                    }

                }
                else
                {
                    sb.Append(record.Text[prev_match]);
                    prev_match++;
                }
            }
            chat.SelectionStart = offset + chat.TextLength - init_pos;
            chat.SelectionLength = 0;

            var m_start = chat.SelectionStart;
            var t_len = chat.TextLength;
            chat.SelectedText = sb.ToString();
            var m_end = chat.SelectionStart;

            chat.SelectionStart = m_start;
            chat.SelectionLength = chat.TextLength - t_len;
            chat.SelectionFont = prev;
            chat.SelectionColor = DefaultTextColor;

            chat.SelectionStart = m_end;
            chat.SelectionLength = 0;


            var end_text = chat.TextLength - init_pos;


            chat.SelectionStart = offset;
            int i = offset + end_text;
             while (true)
             {
                

                 if (chat.Find(new[] { '%' }, chat.SelectionStart, i) < 0 || chat.TextLength ==
                     chat.Find(new[] { '%' }, chat.SelectionStart, i) ||
                     chat.Find(new[] { '%' }, chat.SelectionStart, i)>= i)
                     break;
                 var start_index = chat.Find(new[] { '%' }, chat.SelectionStart, i);


                 var end_index = chat.Find(new[] { '%' }, start_index + 1, i);
                 while (end_index > 0 && getMatch(matches, end_index - offset) != null)
                     end_index = chat.Find(new[] { '%' }, end_index + 1, offset + end_text);
         

                 if (end_index < 0)
                     break;
                 chat.Select(start_index + 1, end_index - start_index - 1);
                 chat.SelectionBackColor = QuoteColor;
                 chat.SelectionFont = QuoteTextFont;
                 chat.SelectionColor = QuoteTextColor;
              
                 chat.Select(start_index, 1);
                 chat.SelectedText = " ";
                
                 i++;
                 chat.Select(start_index, 1);
                 chat.SelectionFont= new Font(DefaultTextFont.FontFamily, DefaultTextFont.Size, FontStyle.Italic);

                 chat.Select(end_index, 1);
                 chat.SelectedText = " ";
             

                  chat.Select(end_index, 1);

                  chat.SelectionFont = new Font(DefaultTextFont.FontFamily, DefaultTextFont.Size, FontStyle.Italic);

                  chat.SelectionStart = end_index + 1;
                  chat.SelectionLength = 0;

             }

             chat.SelectionStart = offset + chat.TextLength - init_pos;

            chat.ReadOnly = true;
            
        }

       
        static Match getMatch(MatchCollection c, int index)
        {
            foreach (Match m in c)
            {
                if (m.Index == index)
                    return m;
            }
            return null;
        }
    }
}
