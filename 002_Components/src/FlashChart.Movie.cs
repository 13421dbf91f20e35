#undef _DEBUG
#define FLASH_CHART

using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dalrivex.Charting.Components;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting
{
	public partial class FlashChart
	{
		public unsafe FlashChart()
		{
			m_pSWFBuilder = Module.FSWFBuilder_init((SWFBuilder*)Module.@new((uint)sizeof(SWFBuilder)));
			m_pSerializer = new ChartSerializer(this);
			m_pData = new Data();
			m_pBG = new AreaSettings();
			m_pBorder = new LineProperties();
			m_pBorder.Color = Color.Gray;
			m_pMargins = new MarginSettings();
			m_pHeading = new CHeading(m_pSWFBuilder);
			m_pLegend = new CViewLegend(m_pSWFBuilder);
			m_pView = new CNonAxisView(m_pSWFBuilder);
			Type = ChartType.Column;

			m_nFrameRate = 12;
			m_nQuality = FlashQuality.High;
			m_bPlay = true;
			m_bLoop = false;
			m_bMenu = true;
			Width = Unit.Pixel(400);
			Height = Unit.Pixel(300);
		}

		/// <summary>
		/// Lays the chart out, writes its movie file and returns the markup that embeds it.
		/// </summary>
		internal new unsafe string PreRender()
		{
			int width = WidthInTwips, height = HeightInTwips;
			Module.FSWFBuilder_initialize(m_pSWFBuilder);

			// Data: m_pView.Data[category, series]; the legend names the series, or the slices of a pie
			DataCollection data = m_pData.DataSeries.Collection;
			double[,] values = new double[data.CategoriesCount, data.SeriesCount];
			for (int j = 0; j < data.SeriesCount; j++)
			{
				double[] series = data.get_SeriesItem(j).Values;
				for (int i = 0; i < data.CategoriesCount && i < series.Length; i++)
					values[i, j] = series[i];
			}
			ArrayList names = (m_nType == ChartType.Pie) ? m_pData.DataCategories.Captions : m_pData.DataSeries.Captions;
			ArrayList items = new ArrayList();
			while (View.ViewItems.Count < names.Count)
				View.ViewItems.Add(new ViewItemProperties(View.ViewItems.Count));
			foreach (ViewItemProperties item in View.ViewItems)
				items.Add(item);
			m_pView.Series = m_pData.DataCategories.Captions;
			m_pView.Data = values;
			m_pLegend.Strings = names;
			m_pLegend.Items = items;

			// Layout: heading at the top, the legend by its placement, the view in what is left
			Rectangle rect = new Rectangle(m_pMargins.LeftInTwips, m_pMargins.TopInTwips,
				width - m_pMargins.LeftInTwips - m_pMargins.RightInTwips, height - m_pMargins.TopInTwips - m_pMargins.BottomInTwips);
			m_pHeading.xAlign = LabelAlignX.LabelXCenter;
			m_pHeading.yAlign = LabelAlignY.LabelYTop;
			m_pHeading.Point = new Point(rect.X + rect.Width / 2, rect.Y);
			Rectangle headingRect = m_pHeading.ComponentRectangle();
			if (headingRect.Height > 0)
			{
				int top = headingRect.Bottom + m_pMargins.HeadingViewInTwips;
				rect.Height -= top - rect.Y;
				rect.Y = top;
			}
			ArrayList components = new ArrayList(new CComponent[] {m_pHeading, m_pView});
			if (Legend.Enabled && Legend.Placement != LegendPlacement.None && names.Count > 0)
			{
				components.Add(m_pLegend);
				Size size = m_pLegend.ComponentSize();
				int gap = m_pMargins.LegendViewInTwips;
				switch (Legend.Placement)
				{
					case LegendPlacement.Right:
						m_pLegend.LeftTopPoint = new Point(rect.Right - size.Width, rect.Y + (rect.Height - size.Height) / 2);
						rect.Width -= size.Width + gap;
						break;
					case LegendPlacement.Left:
						m_pLegend.LeftTopPoint = new Point(rect.X, rect.Y + (rect.Height - size.Height) / 2);
						rect.X += size.Width + gap;
						rect.Width -= size.Width + gap;
						break;
					case LegendPlacement.Top:
						m_pLegend.LeftTopPoint = new Point(rect.X + (rect.Width - size.Width) / 2, rect.Y);
						rect.Y += size.Height + gap;
						rect.Height -= size.Height + gap;
						break;
					case LegendPlacement.Bottom:
						m_pLegend.LeftTopPoint = new Point(rect.X + (rect.Width - size.Width) / 2, rect.Bottom - size.Height);
						rect.Height -= size.Height + gap;
						break;
				}
			}
			m_pView.ViewRectangle = rect;

			// Depths: background 1, heading 2, the legend above it, the view on top
			m_pHeading.FrameRate = m_pLegend.FrameRate = m_pView.FrameRate = m_nFrameRate;
			m_pView.Initialize();
			m_pView.Data = values;
			m_pHeading.Depth = 2;
			m_pLegend.Depth = m_pHeading.Depth + m_pLegend.DepthLayers();
			m_pView.Depth = m_pLegend.Depth + m_pView.DepthLayers();

			int border = m_pBorder.Enabled ? m_pBorder.WidthInTwips : 0;
			Module.PlaceObject(m_pSWFBuilder, (FDT*)Module.ShapeCreateRectangleTag(m_pSWFBuilder,
				new Rectangle(border / 2, border / 2, width - border, height - border), m_pBorder, m_pBG), 1, 0, 255);
			for (uint frame = 0; ; frame++)
			{
				bool written = true;
				foreach (CComponent component in components)
				{
					if (!component.IsWroteToSWF())
					{
						component.WriteSWFFrame(frame);
						written &= component.IsWroteToSWF();
					}
				}
				if (written)
					break;
				Module.ShowFrame(m_pSWFBuilder);
			}
			Module.FSWFBuilder_finish(m_pSWFBuilder);

			int length;
			byte* binary = Module.FSWFBuilder_getBinary(m_pSWFBuilder, &length, width, height, (int)m_nFrameRate);
			byte[] movie = new byte[length];
			Marshal.Copy((IntPtr)binary, movie, 0, length);
			string path = CurrentMoviePath();
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, movie);

			return FlashPlayer.EmbeddingHtml(ClientID, (Site != null && Site.DesignMode) ? path : MovieFileUrl(),
				Unit.Pixel(WidthInPixels), Unit.Pixel(HeightInPixels), m_nQuality, m_bPlay, m_bLoop, m_bMenu, null, null);
		}

		internal unsafe void Destroy()
		{
			if (m_pSWFBuilder != null)
			{
				Module.FSWFBuilder_deleting_destructor(m_pSWFBuilder, 1);
				m_pSWFBuilder = null;
			}
		}

		/// <summary>
		/// The file the movie is written to: the server path of the movie URL, relative to the page;
		/// without an HttpContext or at design time a file of that name in the temporary folder.
		/// </summary>
		internal string CurrentMoviePath()
		{
			if (Context == null || (Site != null && Site.DesignMode))
				return Path.Combine(Path.GetTempPath(), Path.GetFileName(MovieFileUrl()));
			return Context.Server.MapPath(MovieFileUrl());
		}

		/// <summary>
		/// MovieUrl, or when it is empty a name taken from the control's ID.
		/// </summary>
		private string MovieFileUrl()
		{
			return (m_pMovieUrl == null || m_pMovieUrl.Length == 0) ? ID + ".swf" : m_pMovieUrl;
		}

		/// <summary>
		/// Applies the style schema in the given XML file to the chart.
		/// </summary>
		public void LoadStyle(string fileName)
		{
			StreamReader sr = new StreamReader(fileName);
			try
			{
				m_pSerializer.Deserialize(sr);
			}
			finally
			{
				sr.Close();
			}
			m_pSchemaName = fileName;
		}
	}
}
