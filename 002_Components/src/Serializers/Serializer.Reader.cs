/*
 * Reads a chart's XML element by element through an XmlReader. m_bReadNextTag defers the step past
 * a start tag until the next element or end tag is asked for. ReadStartElement and ReadEndElement
 * must pair up, since the flag each one sets is what the other consumes. The attribute helpers
 * turn attribute text into colors, numbers and flags.
 */
using System;
using System.Xml;
using System.Drawing;

namespace Dalrivex.Charting.Serializers
{ 
    public partial class XmlSerializer
    {
        private void TryToWrite()
        {
            if (m_pWriter == null)
            {
                throw new InvalidOperationException("The serializer is not initialized for writing.");
            }
        }

        // m_bReadNextTag is set while the reader stands on a start tag whose content comes next
        public bool IsStartElement( string name )
        {
            if (m_bReadNextTag)
            {
                m_pReader.Read();
                m_bReadNextTag = false;
            }
            return m_pReader.IsStartElement(name);
        }

        public void ReadStartElement( string name )
        {
            if (!IsStartElement(name))
            {
                throw new XmlException("Element '" + name + "' expected.", null, m_pReader.LineNumber, m_pReader.LinePosition);
            }
            // An empty element such as <Item/> leaves the flag clear, so the reader stays on it
            // and ReadEndElement accepts it as its own end.
            m_bReadNextTag = !m_pReader.IsEmptyElement;
        }

        public void ReadEndElement()
        {
            if (m_bReadNextTag)
            {
                m_pReader.Read();
                m_pReader.MoveToContent();
            }
            if (m_pReader.NodeType != XmlNodeType.EndElement && !m_pReader.IsEmptyElement)
            {
                throw new XmlException("End of element expected.", null, m_pReader.LineNumber, m_pReader.LinePosition);
            }
            // Setting the flag again makes the next call step past this end tag first.
            m_bReadNextTag = true;
        }

        public string ReadAttribute( string name )
        {
            return m_pReader.GetAttribute(name);
        }

        public Color ReadColorAttribute( string name )
        {
            // The attribute is hexadecimal text, so "FF0000" parses to 16711680 before
            // ConvertToColor.
            return ConvertToColor(Convert.ToInt32(ReadAttribute(name), 16));
        }

        public double ReadDoubleAttribute( string name )
        {
            // The invariant culture makes "1.5" read the same whatever the server's locale.
            return Convert.ToDouble(ReadAttribute(name), System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool ReadBoolAttribute( string name )
        {
            return Convert.ToBoolean(ReadAttribute(name));
        }

        public int ReadIntAttribute( string name )
        {
            return Convert.ToInt32(ReadAttribute(name));
        }
    }
}
