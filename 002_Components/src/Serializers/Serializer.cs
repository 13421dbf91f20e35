/*
 * Wraps an XmlTextReader or an XmlTextWriter, whichever Initialize overload ran last, and turns
 * chart setting values into XML attribute text and back. Writing goes through WriteStartElement,
 * the WriteAttribute overloads and WriteEndElement, each calling TryToWrite first; Close then
 * flushes the buffered output. Enums are written by member name, colors as hex ARGB numbers, and
 * doubles in the invariant culture. The ConvertTo methods map read-back strings or ints into the
 * same types. After either Initialize call, only one of the reader and writer fields is non-null.
 */
using System;
using System.Xml;
using System.Drawing;

namespace Dalrivex.Charting.Serializers
{ 
    public partial class XmlSerializer
    {
        /// <summary>
        /// No reader or writer exists until one of the Initialize overloads runs.
        /// </summary>
        public XmlSerializer()
        {
            m_pReader = null;
            m_pWriter = null;
            m_bReadNextTag = false;
        }

        /// <summary>
        /// Switches to reading and drops any writer. Read() is called at once, so the reader
        /// already sits on the document's first node when parsing begins.
        /// </summary>
        public void Initialize( System.IO.TextReader reader ) 
        {
            m_pWriter = null;
            m_pReader = new System.Xml.XmlTextReader( reader );
            m_pReader.Read();
            m_bReadNextTag = false;
        }

        /// <summary>
        /// Switches to writing and drops any reader. Output may stay buffered in the XmlTextWriter
        /// until Close flushes it.
        /// </summary>
        public void Initialize( System.IO.TextWriter writer ) 
        {
            m_pReader = null;
            m_pWriter = new System.Xml.XmlTextWriter( writer );

        }

        /// <summary>
        /// Only flushes, so buffered XML reaches the TextWriter; the TextWriter itself is not
        /// closed here. In read mode the writer is null and nothing happens.
        /// </summary>
        public void Close()
        {
            if (m_pWriter != null)
            {
                m_pWriter.Flush();
            }		
        }

        public void WriteStartElement( string name )
        {
            this.TryToWrite();
            m_pWriter.WriteStartElement(name);
        }

        public void WriteEndElement()
        {
            this.TryToWrite();
            m_pWriter.WriteEndElement();
        }

        /// <summary>
        /// Each enum overload writes the member's identifier rather than its number, and the
        /// matching ConvertTo method parses that name back.
        /// </summary>
        public void WriteAttribute( string name, ViewAnimation value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(ViewAnimation), value));

        }
        public void WriteAttribute( string name, LabelsRotationMode value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(LabelsRotationMode), value));
        }
        public void WriteAttribute( string name, LabelsAnimation value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(LabelsAnimation), value));
        }
        public void WriteAttribute( string name, AxisAnimation value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(AxisAnimation), value));
        }
        public void WriteAttribute( string name, ChartType value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(ChartType), value));
        }
        public void WriteAttribute( string name, LegendPlacement value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(LegendPlacement), value));
        }
        public void WriteAttribute( string name, GridLineType value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(GridLineType), value));
        }
        public void WriteAttribute( string name, TickType value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(TickType), value));
        }
        public void WriteAttribute( string name, FillType value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(FillType), value));
        }
        public void WriteAttribute( string name, FlashQuality value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Enum.GetName(typeof(FlashQuality), value));
        }
        /// <summary>
        /// Goes through the int overload in hex mode: Color.Black has ARGB -16777216, which is
        /// written as "ff000000".
        /// </summary>
        public void WriteAttribute( string name, Color value )
        {
            this.TryToWrite();
            WriteAttribute(name, value.ToArgb(), true);
        }
        /// <summary>
        /// The invariant culture keeps a dot as the decimal separator, so 1.5 is written as "1.5"
        /// whatever the thread culture is.
        /// </summary>
        public void WriteAttribute( string name, double value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// Convert.ToString of a bool gives "True" or "False".
        /// </summary>
        public void WriteAttribute( string name, bool value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, Convert.ToString(value));
        }
        /// <summary>
        /// In hex mode a negative int comes out in two's complement, e.g. -1 becomes "ffffffff".
        /// Without isHex it is plain decimal text.
        /// </summary>
        public void WriteAttribute( string name, int value, bool isHex )
        {
            this.TryToWrite();
            string text;
            if (isHex)
            {
                text = Convert.ToString(value, 16);
            }
            else
            {
                text = Convert.ToString(value);
            }
            m_pWriter.WriteAttributeString(name, text);
        }
        public void WriteAttribute( string name, string value )
        {
            this.TryToWrite();
            m_pWriter.WriteAttributeString(name, value);
        }

        /// <summary>
        /// FromArgb takes the alpha from the top byte, so -16777216 gives opaque black, the same
        /// value the Color overload of WriteAttribute writes.
        /// </summary>
        public  System.Drawing.Color ConvertToColor( int value )
        {
            return Color.FromArgb(value);
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws on a name that is not a member; it also accepts
        /// a numeric string such as "1". The parsed value passes through Convert.ToInt32 and is
        /// cast back to the enum type. The ConvertTo methods below all follow this pattern.
        /// </summary>
        public  FillType ConvertToFillType( 
            string value )
        {
            return (FillType)Convert.ToInt32(Enum.Parse(typeof(FillType), value));
        }

        public  TickType ConvertToTickType( 
            string value )
        {
            return (TickType)Convert.ToInt32(Enum.Parse(typeof(TickType), value));
        }

        public  GridLineType ConvertToGridLineType( 
            string value )
        {
            return (GridLineType)Convert.ToInt32(Enum.Parse(typeof(GridLineType), value));
        }

        public  LegendPlacement ConvertToLegendPlacement( 
            string value )
        {
            return (LegendPlacement)Convert.ToInt32(Enum.Parse(typeof(LegendPlacement), value));
        }

        public  ChartType ConvertToChartType( 
            string value )
        {
            return (ChartType)Convert.ToInt32(Enum.Parse(typeof(ChartType), value));
        }

        public  AxisAnimation ConvertToAxisAnimation( 
            string value )
        {
            return (AxisAnimation)Convert.ToInt32(Enum.Parse(typeof(AxisAnimation), value));
        }

        public  LabelsAnimation ConvertToLabelsAnimation( 
            string value )
        {
            return (LabelsAnimation) (Convert.ToInt32(Enum.Parse(typeof(LabelsAnimation), value)));
        }

        public  LabelsRotationMode ConvertToLabelsRotationMode( 
            string value )
        {
            return (LabelsRotationMode)Convert.ToInt32(Enum.Parse(typeof(LabelsRotationMode), value));
        }

        public  ViewAnimation ConvertToViewAnimation( 
            string value )
        {
            return (ViewAnimation)Convert.ToInt32(Enum.Parse(typeof(ViewAnimation), value));
        }

        public  FlashQuality ConvertToFlashQuality( 
            string value )
        {
            return (FlashQuality)Convert.ToInt32(Enum.Parse(typeof(FlashQuality), value));
        }
        /// <summary>
        /// Set only in read mode, by Initialize(TextReader).
        /// </summary>
        private System.Xml.XmlTextReader m_pReader;
        /// <summary>
        /// Set only in write mode; every Write method writes through it.
        /// </summary>
        private System.Xml.XmlTextWriter m_pWriter;
        private bool m_bReadNextTag;
    }
}
