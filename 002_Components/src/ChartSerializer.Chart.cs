using System;
using System.IO;
using Dalrivex.Charting.Serializers;

namespace Dalrivex.Charting
{
	internal partial class ChartSerializer
	{
		public ChartSerializer(FlashChart chart)
		{
			m_pChart = chart;
			m_pSerializer = new XmlSerializer();
		}

		public void SerializeViewState(TextWriter writer, string schemaName)
		{
			throw new NotImplementedException("Style schema and view state");
		}

		public void DeserializeViewState(TextReader reader)
		{
			throw new NotImplementedException("Style schema and view state");
		}

		private void SaveFlashChart(FlashChart chart, string schemaName)
		{
			throw new NotImplementedException("Style schema and view state");
		}

		private void LoadFlashChart(FlashChart chart)
		{
			throw new NotImplementedException("Style schema and view state");
		}
	}
}
