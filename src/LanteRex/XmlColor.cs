using System;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;

namespace LanteRex
{
    /// <summary>
    /// An Xml-serializable wrapper for the System.Drawing.Color class.
    /// </summary>
    [Serializable]
    public class XmlColor
    {
        #region Properties

        private Color color_;

        /// <summary>
        /// Gets or sets the web hex value for this color.
        /// </summary>
        /// <value>The web.</value>
        [XmlAttribute]
        public string Web
        {
            get
            {
                // Known colours come out as names, for example "Black" rather than "#000000".
                // Alpha is never included here, so it is stored in its own attribute.
                return ColorTranslator.ToHtml(color_);
            }
            set
            {
                try
                {
                    // The current Alpha is kept. Together with the Alpha setter keeping RGB, this
                    // makes the result the same whichever attribute is read first.
                    if (Alpha == 0xFF)
                        color_ = ColorTranslator.FromHtml(value);
                    else
                        color_ = Color.FromArgb(Alpha, ColorTranslator.FromHtml(value));
                }
                catch (Exception)
                {
                    // A value that cannot be parsed gives opaque black, and any alpha set earlier
                    // is lost.
                    color_ = Color.Black;
                }
            }
        }


        /// <summary>
        /// Gets or sets the alpha component for this color.
        /// </summary>
        /// <value>The alpha.</value>
        [XmlAttribute]
        public byte Alpha
        {
            get { return color_.A; }
            set
            {
                if (value != color_.A)
                {
                    // Keeps RGB and changes only alpha. The result is no longer a named colour, so
                    // Web then writes hex.
                    color_ = Color.FromArgb(value, color_);
                }
            }
        }

        /// <summary>
        /// Determines whether to serialize the Alpha property. We only care about this
        /// if it's not 255.
        /// </summary>
        /// <returns>True if alpha's value is less than 255, False otherwise.</returns>
        public bool ShouldSerializeAlpha()
        {
            // Opaque colours omit the attribute, and on reading they keep the constructor's opaque
            // alpha of 255.
            return Alpha < 0xFF;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlColor"/> class.
        /// </summary>
        public XmlColor()
        {
            color_ = Color.Black;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlColor"/> class.
        /// </summary>
        /// <param name="c">The c.</param>
        public XmlColor(Color c)
        {
            color_ = Color.Black;
            this.color_ = c;
        }

        #endregion

        #region Methods

        /// <summary>
        /// TO the color.
        /// </summary>
        /// <returns>Color.</returns>
        public Color ToColor()
        {
            return this.color_;
        }

        /// <summary>
        /// FROM the color.
        /// </summary>
        /// <param name="c">The c.</param>
        public void FromColor(Color c)
        {
            this.color_ = c;
        }

        #endregion

        #region Overloaded Operators

        /// <summary>
        /// Performs an implicit conversion from <see cref="LanteRex.XmlColor"/> to <see cref="System.Drawing.Color"/>.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns>The result of the conversion.</returns>
        public static implicit operator Color(XmlColor x)
        {
            return x.ToColor();
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.Drawing.Color"/> to <see cref="LanteRex.XmlColor"/>.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns>The result of the conversion.</returns>
        public static implicit operator XmlColor(Color c)
        {
            return new XmlColor(c);
        }

        #endregion
    }
}
