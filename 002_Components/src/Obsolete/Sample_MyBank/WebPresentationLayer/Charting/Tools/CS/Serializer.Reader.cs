using System;
using System.Xml;
using System.Drawing;

namespace Dalrivex.Charting.Serializers
{ 
    public partial class XmlSerializer
    {
        private void TryToWrite()
        {
            throw new NotImplementedException("Style schema and view state");
        }
    }
}
