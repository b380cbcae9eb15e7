/*
 * Holds an editable copy of the static ChatFormatter display settings: the constructor snapshots
 * them, the PropertyGrid edits the copy, and Save writes every value back before calling
 * ChatFormatter.OnChanged. Most settings come in pairs. A hidden XmlFont or XmlColor property
 * backs a field and carries the XML form, while an XmlIgnore Font or Color property is what the
 * grid shows, converting on each access. RemotePoint and SendKeys hold no state here and go
 * straight to MainForm's settings, so their edits apply immediately rather than on Save.
 */
using System.Security.Cryptography;

namespace LanteRex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    [Serializable]
    public class SettingsWraper
    {
        /// <summary>
        /// These are the backing fields for the serializable halves of each pair; the Font and
        /// Color properties have no fields of their own.
        /// </summary>
        private bool showTime;
        private string timeFormat;
        private XmlFont timeFont;
        private XmlFont loginFont;
        private XmlColor loginColor;
        private XmlFont defaultTextFont;
        private XmlColor quoteColor;
        private TimeSpan timeLag;
        private XmlColor defaultTextColor;
        private XmlColor timeColor;
        private XmlColor bgColor;
        private XmlFont quoteFont;
        private XmlColor quoteTextColor;

        /// <summary>
        /// Colors pass between Color and XmlColor by plain assignment, which relies on implicit
        /// conversions between the two types here and in Save. Each font is wrapped in a new
        /// XmlFont.
        /// </summary>
        public SettingsWraper()
        {
            this.ShowTime = ChatFormatter.ShowTime;
            this.TimeFormat = ChatFormatter.TimeFormat;
            this.LoginFont = new XmlFont(ChatFormatter.LoginFont);
            this.DefaultTextFont = new XmlFont(ChatFormatter.DefaultTextFont);
            this.TimeFont = new XmlFont(ChatFormatter.TimeFont);
            this.QuoteColor = ChatFormatter.QuoteColor;
            this.TimeLag = ChatFormatter.TimeLag;
            this.LoginColor = ChatFormatter.LoginColor;
            this.DefaultTextColor = ChatFormatter.DefaultTextColor;
            this.TimeColor = ChatFormatter.TimeColor;
            this.QuoteTextColor = ChatFormatter.QuoteTextColor;
            this.QuoteFont = new XmlFont(ChatFormatter.QuoteTextFont);
            // _BGColor is set directly; setting BGColor would store the same value.
            this._BGColor = ChatFormatter.BGColor;
        }

        /// <summary>
        /// Every ChatFormatter field is written before OnChanged, so listeners see the whole new
        /// set rather than a partial one.
        /// </summary>
        public void Save()
        {
            ChatFormatter.ShowTime = this.ShowTime;
            ChatFormatter.TimeFormat = this.TimeFormat;
            ChatFormatter.LoginFont = this.LoginFont.ToFont();
            ChatFormatter.DefaultTextFont = this.DefaultTextFont.ToFont();
            ChatFormatter.TimeFont = this.TimeFont.ToFont();
            ChatFormatter.QuoteColor = this.QuoteColor;
            ChatFormatter.TimeLag = this.TimeLag;
            ChatFormatter.LoginColor = this.LoginColor;
            ChatFormatter.DefaultTextColor = this.DefaultTextColor;
            ChatFormatter.TimeColor = this.TimeColor;
            ChatFormatter.QuoteTextColor = this.QuoteTextColor;
            ChatFormatter.QuoteTextFont = this.QuoteFont.ToFont();
            ChatFormatter.BGColor = this.BGColor;
            ChatFormatter.OnChanged();
        }

        [Category("Сообщение"), TypeConverter(typeof(BooleanConverter)), DisplayName("Отображение времени")]
        public bool ShowTime
        {
            get
            {
                return this.showTime;
            }
            set
            {
                this.showTime = value;
            }
        }

        /// <summary>
        /// A composite format string whose argument 0 is a DateTime, as SettingsForm checks it,
        /// e.g. "[{0:HH:mm}]".
        /// </summary>
        [DisplayName("Формат времени"), Category("Сообщение")]
        public string TimeFormat
        {
            get
            {
                return this.timeFormat;
            }
            set
            {
                this.timeFormat = value;
            }
        }

        /// <summary>
        /// Serialized form of the time font. It is hidden from the grid, which edits it through
        /// _TimeFont.
        /// </summary>
        [Browsable(false)]
        public XmlFont TimeFont
        {
            get
            {
                return this.timeFont;
            }
            set
            {
                this.timeFont = value;
            }
        }

        /// <summary>
        /// Each get builds a Font from TimeFont through ToFont, and each set replaces TimeFont with
        /// a new XmlFont, so a grid edit lands in the serializable field.
        /// </summary>
        [DisplayName("Шрифт времени"), Category("Сообщение"), XmlIgnore]
        public Font _TimeFont
        {
            get
            {
                return this.TimeFont.ToFont();
            }
            set
            {
                this.TimeFont = new XmlFont(value);
            }
        }

        [Browsable(false)]
        public XmlFont LoginFont
        {
            get
            {
                return this.loginFont;
            }
            set
            {
                this.loginFont = value;
            }
        }

        /// <summary>
        /// Same round trip as _TimeFont, over LoginFont.
        /// </summary>
        [DisplayName("Шрифт логина"), XmlIgnore, Category("Сообщение")]
        public Font _LoginFont
        {
            get
            {
                return this.LoginFont.ToFont();
            }
            set
            {
                this.LoginFont = new XmlFont(value);
            }
        }

        /// <summary>
        /// Grid view of _LoginColor; XmlIgnore keeps it out of XML, where _LoginColor carries the
        /// value. Here the underscore marks the XmlColor half, the reverse of the font pairs.
        /// </summary>
        [XmlIgnore, Category("Сообщение"), DisplayName("Цвет логина")]
        public Color LoginColor
        {
            get
            {
                return this._LoginColor;
            }
            set
            {
                this._LoginColor = value;
            }
        }

        [Browsable(false)]
        public XmlColor _LoginColor
        {
            get
            {
                return this.loginColor;
            }
            set
            {
                this.loginColor = value;
            }
        }

        [Browsable(false)]
        public XmlFont DefaultTextFont
        {
            get
            {
                return this.defaultTextFont;
            }
            set
            {
                this.defaultTextFont = value;
            }
        }

        /// <summary>
        /// Same round trip as _TimeFont, over DefaultTextFont.
        /// </summary>
        [Category("Сообщение"), DisplayName("Шрифт тектса"), XmlIgnore]
        public Font _DefaultTextFont
        {
            get
            {
                return this.DefaultTextFont.ToFont();
            }
            set
            {
                this.DefaultTextFont = new XmlFont(value);
            }
        }

        /// <summary>
        /// Unlike LoginColor, here the XmlColor half keeps the plain name, and the grid shows
        /// _QuoteColor.
        /// </summary>
        [Browsable(false)]
        public XmlColor QuoteColor
        {
            get
            {
                return this.quoteColor;
            }
            set
            {
                this.quoteColor = value;
            }
        }

        [Category("Сообщение"), XmlIgnore, DisplayName("Цвет фона цитаты")]
        public Color _QuoteColor
        {
            get
            {
                return this.QuoteColor;
            }
            set
            {
                this.QuoteColor = value;
            }
        }

        /// <summary>
        /// Not written to XML directly; TimeLagString carries it.
        /// </summary>
        [XmlIgnore, Category("Подключение"), DisplayName("Смещение времени")]
        public TimeSpan TimeLag
        {
            get
            {
                return this.timeLag;
            }
            set
            {
                this.timeLag = value;
            }
        }

        /// <summary>
        /// Round-trips TimeLag as TimeSpan text, e.g. 1 h 30 min as "01:30:00". A string
        /// TimeSpan.Parse rejects throws FormatException, and null throws ArgumentNullException.
        /// </summary>
        [Browsable(false)]
        public string TimeLagString
        {
            get
            {
                return this.TimeLag.ToString();
            }
            set
            {
                this.TimeLag = TimeSpan.Parse(value);
            }
        }

        /// <summary>
        /// Not stored in the wrapper: it reads and writes MainForm.ChatSettings directly, and a set
        /// also moves the chat client to the new address at once. Null is ignored, keeping the
        /// current address.
        /// </summary>
        [DisplayName("Удаленная точка"), Category("Подключение"), XmlIgnore]
        public string RemotePoint
        {
            get
            {
                return MainForm.ChatSettings.CurrentAddress;
            }
            set
            {
                if (value != null)
                {
                    MainForm.ChatSettings.CurrentAddress = value;
                    MainForm.ChatClient.CurrentAddress = value;
                }
            }
        }

        /// <summary>
        /// Also passes straight through to MainForm.ChatSettings, so an edit applies without Save.
        /// KeysConverter lets the grid show and parse key combinations.
        /// </summary>
        [DisplayName("Клавиши отправки сообщения"), Category("Сообщение"), TypeConverter(typeof(KeysConverter)), XmlIgnore]
        public Keys SendKeys
        {
            get
            {
                return MainForm.ChatSettings.SendKeys;
            }
            set
            {
                MainForm.ChatSettings.SendKeys = value;
            }
        }

        [Category("Сообщение"), XmlIgnore, DisplayName("Цвет текста")]
        public Color DefaultTextColor
        {
            get
            {
                return this._DefaultTextColor;
            }
            set
            {
                this._DefaultTextColor = value;
            }
        }

        [Browsable(false)]
        public XmlColor _DefaultTextColor
        {
            get
            {
                return this.defaultTextColor;
            }
            set
            {
                this.defaultTextColor = value;
            }
        }

        [Browsable(false)]
        public XmlColor _TimeColor
        {
            get
            {
                return this.timeColor;
            }
            set
            {
                this.timeColor = value;
            }
        }

        [XmlIgnore, Category("Сообщение"), DisplayName("Цвет времени")]
        public Color TimeColor
        {
            get
            {
                return this._TimeColor;
            }
            set
            {
                this._TimeColor = value;
            }
        }

        /// <summary>
        /// Serializable half of BGColor; the constructor writes it directly.
        /// </summary>
        [Browsable(false)]
        public XmlColor _BGColor
        {
            get
            {
                return this.bgColor;
            }
            set
            {
                this.bgColor = value;
            }
        }

        [Category("Сообщение"), XmlIgnore, DisplayName("Фоновый цвет")]
        public Color BGColor
        {
            get
            {
                return this._BGColor;
            }
            set
            {
                this._BGColor = value;
            }
        }

        /// <summary>
        /// Backs _QuoteFont and maps to ChatFormatter.QuoteTextFont in the constructor and in Save,
        /// despite the different name.
        /// </summary>
        [Browsable(false)]
        public XmlFont QuoteFont
        {
            get
            {
                return this.quoteFont;
            }
            set
            {
                this.quoteFont = value;
            }
        }

        [Category("Сообщение"), DisplayName("Шрифт цитаты"), XmlIgnore]
        public Font _QuoteFont
        {
            get
            {
                return this.QuoteFont.ToFont();
            }
            set
            {
                this.QuoteFont = new XmlFont(value);
            }
        }

        [Browsable(false)]
        public XmlColor QuoteTextColor
        {
            get
            {
                return this.quoteTextColor;
            }
            set
            {
                this.quoteTextColor = value;
            }
        }

        /// <summary>
        /// Grid view of QuoteTextColor, named like _QuoteColor rather than like LoginColor.
        /// </summary>
        [XmlIgnore, Category("Сообщение"), DisplayName("Цвет текста цитаты")]
        public Color _QuoteTextColor
        {
            get
            {
                return this.QuoteTextColor;
            }
            set
            {
                this.QuoteTextColor = value;
            }
        }
    }
}
