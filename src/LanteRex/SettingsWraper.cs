using System.Security.Cryptography;

namespace LanteRex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    [Serializable]
    public class SettingsWraper
    {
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

        [MethodImpl(MethodImplOptions.NoInlining)]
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
            this._BGColor = ChatFormatter.BGColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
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
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.showTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.showTime = value;
            }
        }

        [DisplayName("Формат времени"), Category("Сообщение")]
        public string TimeFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.timeFormat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timeFormat = value;
            }
        }

        [Browsable(false)]
        public XmlFont TimeFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.timeFont;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timeFont = value;
            }
        }

        [DisplayName("Шрифт времени"), Category("Сообщение"), XmlIgnore]
        public Font _TimeFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.TimeFont.ToFont();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.TimeFont = new XmlFont(value);
            }
        }

        [Browsable(false)]
        public XmlFont LoginFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.loginFont;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.loginFont = value;
            }
        }

        [DisplayName("Шрифт логина"), XmlIgnore, Category("Сообщение")]
        public Font _LoginFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.LoginFont.ToFont();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.LoginFont = new XmlFont(value);
            }
        }

        [XmlIgnore, Category("Сообщение"), DisplayName("Цвет логина")]
        public Color LoginColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._LoginColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._LoginColor = value;
            }
        }

        [Browsable(false)]
        public XmlColor _LoginColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.loginColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.loginColor = value;
            }
        }

        [Browsable(false)]
        public XmlFont DefaultTextFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.defaultTextFont;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.defaultTextFont = value;
            }
        }

        [Category("Сообщение"), DisplayName("Шрифт тектса"), XmlIgnore]
        public Font _DefaultTextFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.DefaultTextFont.ToFont();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.DefaultTextFont = new XmlFont(value);
            }
        }

        [Browsable(false)]
        public XmlColor QuoteColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.quoteColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.quoteColor = value;
            }
        }

        [Category("Сообщение"), XmlIgnore, DisplayName("Цвет фона цитаты")]
        public Color _QuoteColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.QuoteColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.QuoteColor = value;
            }
        }

        [XmlIgnore, Category("Подключение"), DisplayName("Смещение времени")]
        public TimeSpan TimeLag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.timeLag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timeLag = value;
            }
        }

        [Browsable(false)]
        public string TimeLagString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.TimeLag.ToString();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.TimeLag = TimeSpan.Parse(value);
            }
        }

        [DisplayName("Удаленная точка"), Category("Подключение"), XmlIgnore]
        public string RemotePoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MainForm.ChatSettings.CurrentAddress;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    MainForm.ChatSettings.CurrentAddress = value;
                    MainForm.ChatClient.CurrentAddress = value;
                }
            }
        }

        [DisplayName("Клавиши отправки сообщения"), Category("Сообщение"), TypeConverter(typeof(KeysConverter)), XmlIgnore]
        public Keys SendKeys
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return MainForm.ChatSettings.SendKeys;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                MainForm.ChatSettings.SendKeys = value;
            }
        }

        [Category("Сообщение"), XmlIgnore, DisplayName("Цвет текста")]
        public Color DefaultTextColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._DefaultTextColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._DefaultTextColor = value;
            }
        }

        [Browsable(false)]
        public XmlColor _DefaultTextColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.defaultTextColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.defaultTextColor = value;
            }
        }

        [Browsable(false)]
        public XmlColor _TimeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.timeColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timeColor = value;
            }
        }

        [XmlIgnore, Category("Сообщение"), DisplayName("Цвет времени")]
        public Color TimeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._TimeColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._TimeColor = value;
            }
        }

        [Browsable(false)]
        public XmlColor _BGColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bgColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bgColor = value;
            }
        }

        [Category("Сообщение"), XmlIgnore, DisplayName("Фоновый цвет")]
        public Color BGColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._BGColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._BGColor = value;
            }
        }

        [Browsable(false)]
        public XmlFont QuoteFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.quoteFont;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.quoteFont = value;
            }
        }

        [Category("Сообщение"), DisplayName("Шрифт цитаты"), XmlIgnore]
        public Font _QuoteFont
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.QuoteFont.ToFont();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.QuoteFont = new XmlFont(value);
            }
        }

        [Browsable(false)]
        public XmlColor QuoteTextColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.quoteTextColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.quoteTextColor = value;
            }
        }

        [XmlIgnore, Category("Сообщение"), DisplayName("Цвет текста цитаты")]
        public Color _QuoteTextColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.QuoteTextColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.QuoteTextColor = value;
            }
        }
    }
}
