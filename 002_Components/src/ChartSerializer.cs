/*
 * Saves or loads one held chart through a shared serializer, initialized before and closed after
 * each walk.
 */
using System.IO;
using Dalrivex.Charting.Serializers;

namespace Dalrivex.Charting
{
	internal partial class ChartSerializer
	{
		private FlashChart m_pChart;
		private XmlSerializer m_pSerializer;

		public void Serialize(System.IO.TextWriter writer)
		{
			m_pSerializer.Initialize(writer);
			SaveFlashChart(m_pChart, null);
			m_pSerializer.Close();
		}

		public void Deserialize(System.IO.TextReader reader)
		{
			m_pSerializer.Initialize(reader);
			// Loads into the existing chart object rather than returning a new one.
			LoadFlashChart(m_pChart);
			m_pSerializer.Close();
		}
	}
}
