using System;
using System.Drawing;

namespace LanteRex
{
    /// <summary>
    /// Xml-serializable creation parameters for a Font object.
    /// </summary>
    [Serializable]
    public class XmlFont
    {
        /// <summary>
        /// Gets or sets the name of the font face.
        /// </summary>
        /// <value>The name of the font face.</value>
        public String FontFamily { get; set; }

        /// <summary>
        /// Gets or sets the graphics unit.
        /// </summary>
        /// <value>The graphics unit.</value>
        public GraphicsUnit GraphicsUnit { get; set; }

        /// <summary>
        /// Gets or sets the em-size.
        /// </summary>
        /// <value>The em-size.</value>
        public float Size { get; set; }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        public FontStyle Style { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlFont"/> class.
        /// </summary>
        public XmlFont() 
        {
            // XmlSerializer calls this constructor before it sets the elements it finds, so any
            // element that is missing keeps these values.
            GraphicsUnit = System.Drawing.GraphicsUnit.Point;
            Size = 9;
            Style = System.Drawing.FontStyle.Regular;
            FontFamily = "Microsoft Sans Serif";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlFont"/> class.
        /// </summary>
        /// <param name="f">The font.</param>
        public XmlFont(Font f)
        {
            // Only the family name, unit, size and style are kept. Other Font settings are not
            // round-tripped.
            this.FontFamily = f.FontFamily.Name;
            this.GraphicsUnit = f.Unit;
            this.Size = f.Size;
            this.Style = f.Style;
        }

        /// <summary>
        /// From the font.
        /// </summary>
        /// <param name="f">The font.</param>
        /// <returns>XmlFont.</returns>
        public static XmlFont FromFont(Font f)
        {
            return new XmlFont(f);
        }

        /// <summary>
        /// To the font.
        /// </summary>
        /// <returns>Font.</returns>
        public Font ToFont()
        {
            // Creates a new Font on every call, and the caller owns and disposes it. A Size of
            // zero or less makes the Font constructor throw.
            return new Font(this.FontFamily, this.Size, this.Style, this.GraphicsUnit);
        }
    }
}
