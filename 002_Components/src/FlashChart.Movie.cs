#undef _DEBUG
#define FLASH_CHART

using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dalrivex.Charting.Components;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting
{
	public partial class FlashChart
	{
		public FlashChart()
		{
			throw new NotImplementedException("FlashChart and FlashPlayer render: layout, frames, movie file, embedding markup");
		}

		internal new string PreRender()
		{
			throw new NotImplementedException("FlashChart and FlashPlayer render: layout, frames, movie file, embedding markup");
		}

		internal void Destroy()
		{
			throw new NotImplementedException("FlashChart and FlashPlayer render: layout, frames, movie file, embedding markup");
		}

		internal string CurrentMoviePath()
		{
			throw new NotImplementedException("FlashChart and FlashPlayer render: layout, frames, movie file, embedding markup");
		}

		/// <summary>
		/// Applies the style schema in the given XML file to the chart.
		/// </summary>
		public void LoadStyle(string fileName)
		{
			throw new NotImplementedException("Style schema and view state");
		}
	}
}
