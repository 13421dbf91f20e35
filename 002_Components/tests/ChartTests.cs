using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalrivex.Charting.Components;
using Xunit;

namespace Dalrivex.Charting.Tests
{
	public class ChartTests
	{
		// values[series][category]: three series by four categories, one negative value
		static readonly double[][] Values = { new double[] { 10, 20, -5, 15 }, new double[] { 5, 10, 15, 20 }, new double[] { 8, 12, 6, 4 } };

		static FlashChart Chart(ChartType type)
		{
			FlashChart c = new FlashChart();
			c.ID = "chart" + type;
			// A random file name gives each chart its own movie file.
			c.MovieUrl = Path.GetRandomFileName() + ".swf";
			c.Heading.Text = "Sales";
			foreach (string caption in new[] { "A", "B", "C", "D" })
				c.Data.DataCategories.Add(new DataCategoriesItem { Caption = caption });
			for (int j = 0; j < Values.Length; j++)
			{
				c.Data.DataSeries.Add(new DataSeriesItem("S" + j, Values[j]));
				// Item j goes with series j; disabling item 0 drops series 0's labels in a test
				// below.
				c.View.ViewItems.Add(new ViewItemProperties(j) { Width = 0 });
			}
			c.Type = type;
			return c;
		}

		static SwfReader Render(FlashChart c)
		{
			c.PreRender();
			// PreRender writes the movie, which is read whole and then deleted.
			SwfReader s = new SwfReader(File.ReadAllBytes(c.CurrentMoviePath()));
			File.Delete(c.CurrentMoviePath());
			return s;
		}

		static List<SwfTag> Morphs(SwfReader s)
		{
			// SWF tag code 46 is DefineMorphShape.
			return s.Tags.FindAll(t => t.Code == 46);
		}

		// The column morphs, category by category, series by series: the last ones defined
		static List<SwfTag> Cells(SwfReader s)
		{
			// 3 series by 4 categories make 12 columns. Morphs defined before them, such as the
			// axes, are skipped.
			return Morphs(s).Skip(Morphs(s).Count - 12).ToList();
		}

		// A field of the chart, its view or an axis, that the movie is laid out by
		static object Field(Type type, object o, string name)
		{
			// Needs the field's exact name; for any other name GetField returns null and GetValue
			// throws NullReferenceException.
			return type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
		}

		// The placement of a character and every later change at its depth
		static List<SwfTag> PlacesOf(SwfReader s, int id)
		{
			// SWF tag code 26 is PlaceObject2. Later changes carry no character id, so they are
			// matched by depth. If the id is never placed, FindIndex gives -1 and the indexing
			// throws.
			int first = s.Tags.FindIndex(t => t.Code == 26 && t.Id == id);
			return s.Tags.Where((t, i) => t.Code == 26 && i >= first && t.Depth == s.Tags[first].Depth).ToList();
		}

		[Fact]
		public void RenderedChartWritesItsMovieAndEmbedsItWithItsOptions()
		{
			FlashChart c = Chart(ChartType.Column);
			c.MovieUrl = "movies/sales.swf";
			c.Width = Unit.Pixel(500);
			c.Height = Unit.Pixel(300);
			c.Quality = FlashQuality.Medium;
			c.FrameRate = 15;
			c.Loop = true;
			c.Menu = false;
			c.View.Labels.Prefix = "$";
			c.View.Labels.Suffix = "k";
			StringWriter html = new StringWriter();
			c.RenderControl(new HtmlTextWriter(html));

			foreach (string part in new[] { "<object ", "<param name=\"movie\" value=\"movies/sales.swf\">", "<embed src=\"movies/sales.swf\"",
				" width=\"500\" height=\"300\"", "value=\"medium\"", "play=\"true\"", "loop=\"true\"", "menu=\"false\"", "id=\"chartColumn\"" })
				Assert.Contains(part, html.ToString());
			SwfReader s = new SwfReader(File.ReadAllBytes(c.CurrentMoviePath()));
			// Sizes are in twips, 20 per pixel: 500 x 300 px gives 10000 x 6000. With no animation
			// there is one frame.
			Assert.Equal(new[] { 10000, 6000, 15, 1 }, new[] { s.Width, s.Height, s.FrameRate, s.FrameCount });
			// 2 axes and 12 columns; heading, value labels, value axis in round steps, categories, legend
			Assert.Equal(14, Morphs(s).Count);
			// Tag code 33 is DefineText2. The prefix and suffix wrap the sign too, so -5 shows as
			// $-5k, while axis steps stay bare.
			string texts = string.Join("|", s.Tags.FindAll(t => t.Code == 33).Select(t => t.Text));
			Assert.Equal("Sales|$10k|$5k|$8k|$20k|$10k|$12k|$-5k|$15k|$6k|$15k|$20k|$4k|-5|0|5|10|15|20|A|B|C|D|S0|S1|S2", texts);
		}

		[Fact]
		public void LegendPlacementTakesItsRoomFromTheView()
		{
			FlashChart c = Chart(ChartType.Column);
			Dictionary<LegendPlacement, System.Drawing.Rectangle> view = new Dictionary<LegendPlacement, System.Drawing.Rectangle>();
			foreach (LegendPlacement placement in Enum.GetValues(typeof(LegendPlacement)))
			{
				c.Legend.Placement = placement;
				c.PreRender();
				view[placement] = ((CNonAxisView)Field(typeof(FlashChart), c, "m_pView")).ViewRectangle;
			}
			File.Delete(c.CurrentMoviePath());
			// With no legend the view has all the room; each placement may take room only from its
			// own side.
			System.Drawing.Rectangle all = view[LegendPlacement.None];
			Assert.True(view[LegendPlacement.Right].Width < all.Width && view[LegendPlacement.Right].X == all.X && view[LegendPlacement.Right].Height == all.Height);
			Assert.True(view[LegendPlacement.Left].Right == all.Right && view[LegendPlacement.Left].X > all.X);
			Assert.True(view[LegendPlacement.Top].Bottom == all.Bottom && view[LegendPlacement.Top].Y > all.Y && view[LegendPlacement.Top].Width == all.Width);
			Assert.True(view[LegendPlacement.Bottom].Y == all.Y && view[LegendPlacement.Bottom].Bottom < all.Bottom);
		}

		[Theory]
		[InlineData(ChartType.Column)]
		[InlineData(ChartType.Row)]
		public void AxesWithoutLabelsSpanTheView(ChartType type)
		{
			FlashChart c = Chart(type);
			c.View.VerticalAxis.Labels.Enabled = c.View.HorizontalAxis.Labels.Enabled = false;
			c.PreRender();
			File.Delete(c.CurrentMoviePath());
			CNonAxisView view = (CNonAxisView)Field(typeof(FlashChart), c, "m_pView");
			CAxis v = (CAxis)Field(typeof(CNonAxisView), view, "m_pVerticalAxis"), h = (CAxis)Field(typeof(CNonAxisView), view, "m_pHorizontalAxis");
			// With labels off the vertical axis spans the full height and the horizontal axis the
			// full width. The two lines, as zero-thick rectangles, therefore unite to the view.
			Assert.Equal(view.ViewRectangle, System.Drawing.Rectangle.Union(new System.Drawing.Rectangle(v.BeginPoint, new System.Drawing.Size(0, v.EndPoint.Y - v.BeginPoint.Y)),
				new System.Drawing.Rectangle(h.BeginPoint, new System.Drawing.Size(h.EndPoint.X - h.BeginPoint.X, 0))));
		}

		[Fact]
		public void FlashPlayerEmbedsItsMovieWithItsOptions()
		{
			FlashPlayer p = new FlashPlayer { ID = "intro", MovieUrl = "intro.swf", Quality = FlashQuality.Low, Play = false, Scale = FlashScale.NoBorder, BGColor = System.Drawing.Color.FromArgb(0x33, 0x66, 0x99) };
			p.Width = Unit.Pixel(320);
			StringWriter html = new StringWriter();
			p.RenderControl(new HtmlTextWriter(html));

			foreach (string part in new[] { "<param name=\"movie\" value=\"intro.swf\">", "<embed src=\"intro.swf\"", "quality=\"low\"", "play=\"false\"",
				"loop=\"true\"", "menu=\"true\"", "<param name=\"scale\" value=\"noborder\">", "bgcolor=\"#336699\"", "width=\"320\"", "name=\"intro\"" })
				Assert.Contains(part, html.ToString());
			// No height was set, so none is written. Loop and menu keep their default of true.
			Assert.DoesNotContain("height=", html.ToString());
		}

		[Theory]
		[InlineData(ChartType.Column)]
		[InlineData(ChartType.ColumnSum)]
		[InlineData(ChartType.ColumnNormalizedSum)]
		public void ColumnsStandAtTheirValuesOrStacked(ChartType type)
		{
			int[][] cells = Cells(Render(Chart(type))).Select(t => t.EndBounds).ToArray();
			// the low and high end of each column, category by category, series by series
			List<double[]> ends = new List<double[]>();
			for (int i = 0; i < 4; i++)
			{
				// Normalized sums scale each category to 100 by the sum of absolute values, so a
				// negative value counts toward the total. In category C, |-5| + 15 + 6 = 26, so
				// the scale is 100 / 26 ≈ 3.85.
				double positive = 0, negative = 0, total = Values.Sum(v => Math.Abs(v[i])), scale = (type == ChartType.ColumnNormalizedSum) ? 100 / total : 1;
				for (int j = 0; j < 3; j++)
				{
					double value = Values[j][i], low = Math.Min(0, value), high = Math.Max(0, value);
					if (type != ChartType.Column)
					{
						// Positives stack up from 0 and negatives down from 0, separately. In
						// category A the series span [0, 10], [10, 15] and [15, 23]; in category C
						// they span [-5, 0], [0, 15] and [15, 21].
						low = (value >= 0) ? positive : negative + value;
						high = (value >= 0) ? positive + value : negative;
						positive += Math.Max(0, value);
						negative += Math.Min(0, value);
					}
					ends.Add(new[] { low * scale, high * scale });
				}
			}
			// xmin, xmax, ymin, ymax; the first column stands on the zero line. Each end is drawn at the zero line plus its value
			// times the unit, truncated to a twip; a unit taken over the farthest end is off by under a twip at any value, so 2 twips
			// hold for any layout (NormalizedSum cuts percents to hundredths: under 0.6 twip more in this 6000-twip movie, and both
			// truncations go toward the zero line, so together they stay under 2)
			int y0 = cells[0][3];
			double unit = cells.Max(c => Math.Max(y0 - c[2], c[3] - y0)) / ends.Max(e => Math.Max(-e[0], e[1]));
			for (int k = 0; k < 12; k++)
			{
				// SWF y grows downward, so ymin (index 2) matches the high end and ymax the low
				// end.
				Assert.InRange(cells[k][2], y0 - ends[k][1] * unit - 2, y0 - ends[k][1] * unit + 2);
				Assert.InRange(cells[k][3], y0 - ends[k][0] * unit - 2, y0 - ends[k][0] * unit + 2);
				// Side by side, each series stands further right within its category; stacked, the
				// series share one x.
				if (k % 3 > 0)
					Assert.True(type == ChartType.Column ? cells[k][0] > cells[k - 1][0] : cells[k][0] == cells[k - 1][0]);
			}
		}

		[Theory]
		[InlineData(ChartType.Column)]
		[InlineData(ChartType.ColumnSum)]
		[InlineData(ChartType.Row)]
		public void ValueLabelsOfADisabledItemAreLeftOutAndTheOthersStay(ChartType type)
		{
			FlashChart off = Chart(type);
			off.View.ViewItems[0].Enabled = false;
			// after the heading, the value labels category by category, series by series: each text where it is placed
			Func<SwfReader, int, string[]> labels = (s, n) => s.Tags.FindAll(t => t.Code == 33).Skip(1).Take(n).Select(t => t.Text + " " + string.Join(",", PlacesOf(s, t.Id)[0].Matrix)).ToArray();
			// Labels with k % 3 == 0 belong to series 0. The other eight must keep both their text
			// and their placement matrix.
			Assert.Equal(labels(Render(Chart(type)), 12).Where((l, k) => k % 3 > 0), labels(Render(off), 8));
		}

		[Theory]
		[InlineData(ChartType.Column, ViewAnimation.NoAnimation, 1)]
		[InlineData(ChartType.ColumnSum, ViewAnimation.NoAnimation, 1)]
		[InlineData(ChartType.Column, ViewAnimation.AppearTogether, 36)]
		[InlineData(ChartType.Column, ViewAnimation.AppearSequential, 36)]
		[InlineData(ChartType.Column, ViewAnimation.GrowTogether, 36)]
		[InlineData(ChartType.Column, ViewAnimation.GrowSequential, 36)]
		[InlineData(ChartType.ColumnSum, ViewAnimation.GrowSequential, 36)]
		public void ViewAnimationPlaysFromStartToEndAndEndsOnTheFinishedChart(ChartType type, ViewAnimation animation, int frames)
		{
			FlashChart c = Chart(type);
			c.FrameRate = 12;
			c.View.Animation.Type = animation;
			c.View.Animation.Start = 1;
			c.View.Animation.End = 3;
			SwfReader s = Render(c);
			List<SwfTag> cells = Cells(s), finished = Cells(Render(Chart(type)));

			// At 12 frames per second, seconds 0 to End 3 make 36 frames.
			Assert.Equal(frames, s.FrameCount);
			for (int k = 0; k < 12; k++)
			{
				Assert.Equal(finished[k].EndBounds, cells[k].EndBounds);
				// ending at 65535; animated: placed at Start (Sequential: one after another), at ratio 0
				List<SwfTag> places = PlacesOf(s, cells[k].Id);
				// A ratio of 65535 is the morph's end shape, so every column ends finished.
				Assert.Equal(65535, places.Last().Ratio);
				if (animation == ViewAnimation.NoAnimation)
					continue;
				Assert.Equal(0, places.First().Ratio);
				// Start 1 at 12 fps is frame 12. Sequential items may start later, but all finish
				// by frame 35, the last of 36.
				Assert.True(animation.ToString().EndsWith("Sequential") ? places[0].Frame >= 12 : places[0].Frame == 12);
				Assert.True(places.Last().Frame <= 35);
				// Grow starts from a column at most 2 twips tall, while Appear starts from the
				// finished shape.
				Assert.True(animation.ToString().StartsWith("Grow") ? cells[k].Bounds[3] - cells[k].Bounds[2] <= 2 : cells[k].Bounds.SequenceEqual(cells[k].EndBounds));
			}
		}

		[Fact]
		public void LabelsAxisAndHeadingAnimationsPlayBetweenTheirStartAndEnd()
		{
			FlashChart c = Chart(ChartType.Column);
			c.FrameRate = 12;
			c.Heading.Animation.Type = LabelsAnimation.Appear;
			c.Heading.Animation.End = 1;
			c.View.HorizontalAxis.Animation.Type = AxisAnimation.MiddleDraw;
			c.View.HorizontalAxis.Animation.Start = 1;
			c.View.HorizontalAxis.Animation.End = 2;
			c.View.Labels.Animation.Type = LabelsAnimation.AppearForward;
			c.View.Labels.Animation.Start = 1;
			c.View.Labels.Animation.End = 3;
			SwfReader s = Render(c);

			Assert.Equal(36, s.FrameCount);
			// the heading: from invisible to opaque in the first second
			List<SwfTag> heading = PlacesOf(s, s.Tags.Find(t => t.Code == 33 && t.Text == "Sales").Id);
			// Alpha is a multiplier in 1/256 steps, so 0 is invisible and 256 opaque. End 1 covers
			// frames 0 to 11.
			Assert.Equal(new[] { 0, 0, 11, 256 }, new[] { heading[0].Frame, heading[0].Alpha, heading.Last().Frame, heading.Last().Alpha });
			// the horizontal axis grows from its middle between seconds 1 and 2
			List<SwfTag> axisPlaces = PlacesOf(s, Morphs(s).Last().Id);
			Assert.Equal(new[] { 12, 0, 23, 65535 }, new[] { axisPlaces[0].Frame, axisPlaces[0].Ratio, axisPlaces.Last().Frame, axisPlaces.Last().Ratio });
			// the 12 value labels show one after another, each ending opaque
			List<List<SwfTag>> labels = s.Tags.FindAll(t => t.Code == 33).Select(t => PlacesOf(s, t.Id)).Where(l => l[0].Frame == 12).ToList();
			Assert.Equal(12, labels.Count);
			Assert.All(labels, l => Assert.Equal(256, l.Last().Alpha));
			// Start 1 to End 3 is 24 frames for 12 labels, 2 frames each, so label i first shows
			// at 13 + 2i, which runs from 13 to 35.
			Assert.Equal(Enumerable.Range(0, 12).Select(i => 13 + 2 * i), labels.Select(l => l.First(p => p.Alpha > 0).Frame));
		}
	}

}
