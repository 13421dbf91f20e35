/*
 * Checks that a chart's settings survive two ways of leaving a chart. One is a style file written
 * by ChartSerializer and read back with LoadStyle; the other is view state saved and loaded across
 * a postback. Changed sets values on many nested settings. Each test compares the copy with the
 * first chart by its serializer XML and by the movie bytes both draw from the same bound table.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Web.UI.WebControls;
using Xunit;

namespace Dalrivex.Charting.Tests
{
	public class StyleTests
	{
		/// <summary>
		/// Exposes the protected view-state methods. Tracking starts in the constructor because
		/// ASP.NET view state records only changes made after TrackViewState, so Changed's settings
		/// get saved.
		/// </summary>
		class StateChart : FlashChart
		{
			public StateChart() { TrackViewState(); }
			public object Save() { return SaveViewState(); }
			public void Load(object state) { LoadViewState(state); }
		}

		static T Changed<T>(T chart) where T : FlashChart
		{
			chart.Type = ChartType.Line;
			chart.FrameRate = 24;
			chart.Quality = FlashQuality.Low;
			chart.Loop = false;
			chart.Background.FillStyle = FillType.RadialGradientCenter;
			chart.Background.SecondaryColor = Color.FromArgb(0x33, 0x66, 0x99);
			chart.Border.Width = 3;
			chart.Margins.Left = 17;
			chart.Heading.Text = "Sales";
			chart.Heading.Font.Bold = true;
			chart.Heading.Animation.Type = LabelsAnimation.AppearForward;
			chart.Legend.Placement = LegendPlacement.Bottom;
			chart.Legend.Background.Enabled = true;
			chart.View.Animation.Type = ViewAnimation.GrowSequential;
			chart.View.Animation.End = 2.5;
			chart.View.DecimalFormat = "0.0";
			chart.View.HorizontalAxis.Labels.RotationMode = LabelsRotationMode.Manual;
			chart.View.HorizontalAxis.Labels.RotationAngle = 45;
			chart.View.VerticalAxis.Labels.Prefix = "$";
			chart.View.VerticalAxis.MinorTicks.Type = TickType.Outside;
			chart.View.VerticalAxis.Animation.Type = AxisAnimation.MiddleDraw;
			chart.View.HorizontalGrid.Type = GridLineType.Major;
			chart.View.HorizontalGrid.OddStripes.Color = Color.Gold;
			chart.View.Labels.Enabled = true;
			// The default items are cleared so the chart ends with exactly these two; the style
			// test checks the second one's colour after loading.
			chart.View.ViewItems.Clear();
			foreach (Color c in new Color[] { Color.Red, Color.FromArgb(0x33, 0x66, 0x99) })
			{
				ViewItemProperties item = new ViewItemProperties();
				item.Width = 2;
				item.Area.Color = c;
				chart.View.ViewItems.Add(item);
			}
			return chart;
		}

		static string Xml(FlashChart chart)
		{
			StringWriter w = new StringWriter();
			new ChartSerializer(chart).Serialize(w);
			return w.ToString();
		}

		// The data come from the page's own binding on every request, as in WebForm2
		static byte[] Movie(FlashChart chart, string name)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Product", typeof(string));
			t.Columns.Add("1Q2002", typeof(double));
			t.Columns.Add("2Q2002", typeof(double));
			t.Rows.Add("Apples", 10.5, 20);
			t.Rows.Add("Pears", 7, 5);
			chart.DataSource = t;
			chart.DataBind();
			// Each chart gets its own movie name so the files written by PreRender don't collide;
			// each file is deleted once read.
			chart.MovieUrl = name + ".swf";
			chart.PreRender();
			byte[] movie = File.ReadAllBytes(chart.CurrentMoviePath());
			File.Delete(chart.CurrentMoviePath());
			return movie;
		}

		[Fact]
		public void StyleFileWrittenBySerializerAppliesEverySettingAndNamesTheSchema()
		{
			FlashChart first = Changed(new FlashChart());
			string path = Path.GetTempFileName();
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				using (StreamWriter w = new StreamWriter(path))
					new ChartSerializer(first).Serialize(w);
				string xml = File.ReadAllText(path);
				Assert.Contains("Placement=\"Bottom\"", xml);
				// Colours are written as hex ARGB with alpha first, so opaque 0x336699 becomes
				// ff336699.
				Assert.Contains("SecondaryColor=\"ff336699\"", xml);

				FlashChart second = new FlashChart();
				second.LoadStyle(path);

				// LoadStyle records the file it read in m_pSchemaName. The identical XML then
				// shows that every serialized setting was applied.
				Assert.Equal(path, second.m_pSchemaName);
				Assert.Equal(xml, Xml(second));
				Assert.Equal(ChartType.Line, second.Type);
				Assert.Equal(LegendPlacement.Bottom, second.Legend.Placement);
				Assert.Equal(Color.FromArgb(0x33, 0x66, 0x99).ToArgb(), second.View.ViewItems[1].Area.Color.ToArgb());
				Assert.Equal(Movie(first, "StyleFirst"), Movie(second, "StyleSecond"));

				// a server whose culture uses decimal commas reads the same file
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
				FlashChart third = new FlashChart();
				third.LoadStyle(path);
				// End was written as 2.5 under the original culture and comes back unchanged under
				// de-DE, so numbers in the file are not parsed with the thread's culture.
				Assert.Equal(2.5, third.View.Animation.End);
			}
			finally
			{
				// The culture belongs to the test thread, so it is restored even when an assertion
				// fails; otherwise later tests on that thread would run under de-DE.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				File.Delete(path);
			}
		}

		[Fact]
		public void ViewStateCarriesSettingsAndSchemaNameAcrossPostback()
		{
			StateChart first = Changed(new StateChart());
			first.m_pSchemaName = "blue.xml";
			first.Width = Unit.Pixel(320);
			// The saved state carries the schema name and Width as well as Changed's settings.
			object state = first.Save();

			StateChart second = new StateChart();
			second.Load(state);

			Assert.Equal("blue.xml", second.m_pSchemaName);
			Assert.Equal(Xml(first), Xml(second));
			Assert.Equal(320, second.WidthInPixels);
			Assert.Equal(Movie(first, "StateFirst"), Movie(second, "StateSecond"));
		}
	}
}
