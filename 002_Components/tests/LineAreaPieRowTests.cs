using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Dalrivex.Charting.Tests
{
	public class LineAreaPieRowTests
	{
		// values[series][category]: three series by four categories, one negative value
		static readonly double[][] Values = { new double[] { 10, 20, -5, 15 }, new double[] { 5, 10, 15, 20 }, new double[] { 8, 12, 6, 4 } };

		/// <summary>
		/// The ID includes the type and the animation, so each render writes its own file. At 20
		/// frames per second, Start 1 and End 3 give frames 20 to 60. The pie gets one view item
		/// per category, the others one per series.
		/// </summary>
		static SwfReader Render(ChartType type, ViewAnimation animation = ViewAnimation.NoAnimation)
		{
			FlashChart c = new FlashChart();
			c.ID = "lapr" + type + animation;
			c.FrameRate = 20;
			foreach (string caption in new[] { "A", "B", "C", "D" })
				c.Data.DataCategories.Add(new DataCategoriesItem { Caption = caption });
			for (int j = 0; j < Values.Length; j++)
				c.Data.DataSeries.Add(new DataSeriesItem("S" + j, Values[j]));
			for (int i = 0; i < (type == ChartType.Pie ? 4 : 3); i++)
				c.View.ViewItems.Add(new ViewItemProperties(i) { Width = 0 });
			c.Type = type;
			c.View.Labels.Enabled = true;
			c.View.Labels.Prefix = "$";
			c.View.Animation.Type = animation;
			c.View.Animation.Start = 1;
			c.View.Animation.End = 3;
			c.PreRender();
			// The file is deleted once it is read, so repeated renders leave no movies behind.
			SwfReader s = new SwfReader(File.ReadAllBytes(c.CurrentMoviePath()));
			File.Delete(c.CurrentMoviePath());
			return s;
		}

		// The points (x, y) that the end state of a morph shape visits: moves and edge ends
		static List<int[]> EndPoints(SwfTag morph)
		{
			// Skip the 2-byte character ID.
			byte[] b = morph.Body;
			int p = 2;
			for (int r = 0; r < 2; r++)
				p += (5 + 4 * (b[p] >> 3) + 7) / 8;
			// The 32-bit offset counts from its own end to the end-state edges. Those edges begin
			// with a byte holding the fill and line style index sizes, and the records start right
			// after that byte.
			p += 4 + BitConverter.ToInt32(b, p);
			int bit = p * 8 + 8, nf = b[p] >> 4, nl = b[p] & 15, x = 0, y = 0;
			// U reads n bits, most significant first. S sign-extends them, so 3 bits of 111 give
			// -1.
			Func<int, int> U = n => { int v = 0; for (; n > 0; n--, bit++) v = v << 1 | (b[bit >> 3] >> (7 - (bit & 7))) & 1; return v; };
			Func<int, int> S = n => { int v = U(n); return (n > 0 && (v >> (n - 1)) != 0) ? v - (1 << n) : v; };
			List<int[]> points = new List<int[]>();
			// A continue still runs the point add, so a style change without a move repeats the
			// current point.
			for (int f; ; points.Add(new[] { x, y }))
			{
				if (U(1) == 0)
				{
					// Five flag bits of 0 mark the end record.
					if ((f = U(5)) == 0)
						return points;
					if ((f & 1) == 0)
						continue;
					int n = U(5);
					x = S(n);
					y = S(n);
					// Skip the line and fill style indices that the flags announce, so the next
					// record starts in the right place.
					U(((f >> 1) & 1) * nf + ((f >> 2) & 1) * nf + ((f >> 3) & 1) * nl);
				}
				else if (U(1) == 1)
				{
					// Edge field sizes are stored as 2 less than the real size.
					int n = U(4) + 2;
					// A general line moves in x and y. Otherwise one flag picks a vertical move (y
					// only) or a horizontal one (x only).
					if (U(1) == 1)
					{
						x += S(n);
						y += S(n);
					}
					else if (U(1) == 1)
						y += S(n);
					else
						x += S(n);
				}
				else
				{
					// A curve ends at its control delta plus its anchor delta.
					int n = U(4) + 2, cx = S(n), cy = S(n);
					x += cx + S(n);
					y += cy + S(n);
				}
			}
		}

		static List<List<int[]>> Shapes(SwfReader s, int points)
		{
			return s.Tags.FindAll(t => t.Code == 46).Select(EndPoints).Where(p => p.Count == points).ToList();
		}

		// The Sum kinds stack positive and negative values apart: the low and high end of each value's part
		static double[] Stacked(int j, int i, bool sum)
		{
			double positive = 0, negative = 0;
			// Example with stacking: series 2 in category C sits on -5 and 15, so its part runs
			// from 15 to 21. Without stacking, every part starts at 0.
			for (int k = 0; k < j && sum; k++)
			{
				positive += Math.Max(0, Values[k][i]);
				negative += Math.Min(0, Values[k][i]);
			}
			double v = Values[j][i], from = v >= 0 ? positive : negative;
			return new[] { from, from + v };
		}

		// The farthest any value reaches from the zero line. Each end is drawn at the zero line plus its value times the unit,
		// truncated to a twip: a unit taken over that farthest reach is off by under a twip at any value, so 2 twips hold for any layout
		static double Farthest(bool sum)
		{
			// The 12 pairs are 3 series by 4 categories. Stacked, the farthest reach is 42
			// (category B: 20 + 10 + 12). Unstacked, it is 20.
			return Enumerable.Range(0, 12).Max(k => Math.Abs(Stacked(k % 3, k / 3, sum)[1]));
		}

		[Theory]
		[InlineData(ChartType.Line)]
		[InlineData(ChartType.LineSum)]
		[InlineData(ChartType.AreaSum)]
		public void LinesPassThroughTheirValuesAndAreasFillDownToTheZeroLine(ChartType type)
		{
			bool area = type == ChartType.AreaSum;
			SwfReader s = Render(type);
			// a polyline through the four values; an area: the zero line, the values, the zero line, back
			List<List<int[]>> lines = Shapes(s, area ? 7 : 4);
			Assert.Equal(3, lines.Count);
			// An area's first point is on the zero line, so the values start one point later.
			List<int[]> first = lines[0].Skip(area ? 1 : 0).ToList();
			// the zero line is the horizontal axis, the one morph that starts with a horizontal edge
			int zero = s.Tags.FindAll(t => t.Code == 46).Select(EndPoints).Single(p => p[0][1] == p[1][1])[0][1];
			// The twips per unit are found from the farthest drawn point, so the check does not
			// depend on the chart's layout.
			double unit = lines.SelectMany(l => l).Max(p => Math.Abs(zero - p[1])) / Farthest(type != ChartType.Line);
			for (int j = 0; j < 3; j++)
			{
				List<int[]> line = lines[j].Skip(area ? 1 : 0).Take(4).ToList();
				for (int i = 0; i < 4; i++)
				{
					double y = zero - Stacked(j, i, type != ChartType.Line)[1] * unit;
					// Every series puts category i at the same x.
					Assert.Equal(first[i][0], line[i][0]);
					Assert.InRange(line[i][1], y - 2, y + 2);
				}
				if (area)
				{
					// The area drops to the zero line under its first value and comes back under
					// its last.
					Assert.Equal(new[] { line[0][0], line[3][0] }, new[] { lines[j][0][0], lines[j][5][0] });
					Assert.Equal(new[] { zero, zero }, new[] { lines[j][0][1], lines[j][5][1] });
				}
			}
		}

		[Fact]
		public void PieSlicesAreSizedByTheirShareAndLabelled()
		{
			SwfReader s = Render(ChartType.Pie, ViewAnimation.GrowTogether);
			// centre, slice start, arc, centre: one slice per category, of the first series
			List<List<int[]>> slices = s.Tags.FindAll(t => t.Code == 46).Select(EndPoints).ToList();
			Assert.Equal(4, slices.Count);
			// Shares use absolute values: 10 + 20 + 5 + 15 = 50. The slices therefore start at 0,
			// 0.2, 0.6 and 0.7 of a turn.
			double total = Values[0].Sum(v => Math.Abs(v)), start = 0;
			int[] c = slices[0][0];
			for (int i = 0; i < 4; i++)
			{
				// clockwise from 12 o'clock, each slice starting where the shares before it end
				int[] a = slices[i][1];
				Assert.Equal(c, slices[i][0]);
				// Twip y grows downward, so Atan2(dx, -dy) measures clockwise from 12 o'clock.
				Assert.InRange((Math.Atan2(a[0] - c[0], c[1] - a[1]) + 2 * Math.PI) % (2 * Math.PI), 2 * Math.PI * start - 0.01, 2 * Math.PI * start + 0.01);
				start += Math.Abs(Values[0][i]) / total;
			}
			string texts = string.Join("|", s.Tags.FindAll(t => t.Code == 33).Select(t => t.Text));
			// Labels carry the prefix, and the negative value keeps its sign: $-5.
			Assert.Contains("$10|$20|$-5|$15", texts);
		}

		[Theory]
		[InlineData(ChartType.Row)]
		[InlineData(ChartType.RowSum)]
		public void RowsReachTheirValuesOrStack(ChartType type)
		{
			// category by category, series by series; x from the zero line
			int[][] bars = Shapes(Render(type), 5).Select(p => new[] { p.Min(q => q[0]), p.Max(q => q[0]) }).ToArray();
			Assert.Equal(12, bars.Length);
			// The first bar is series 0 in category A, with the positive value 10, so its left end
			// is the zero line.
			double zero = bars[0][0], unit = bars.Max(b => Math.Max(zero - b[0], b[1] - zero)) / Farthest(type == ChartType.RowSum);
			for (int i = 0, k = 0; i < 4; i++)
				for (int j = 0; j < 3; j++, k++)
				{
					double[] part = Stacked(j, i, type == ChartType.RowSum);
					// A negative part runs leftward, so its ends are compared as min and max.
					Assert.InRange(bars[k][0], zero + Math.Min(part[0], part[1]) * unit - 2, zero + Math.Min(part[0], part[1]) * unit + 2);
					Assert.InRange(bars[k][1], zero + Math.Max(part[0], part[1]) * unit - 2, zero + Math.Max(part[0], part[1]) * unit + 2);
				}
		}

		[Fact]
		public void AnimationsPlayFromStartToEndAndEndFinished()
		{
			foreach (ChartType type in new[] { ChartType.Line, ChartType.Area, ChartType.Pie, ChartType.Row, ChartType.RowSum })
				foreach (ViewAnimation animation in Enum.GetValues(typeof(ViewAnimation)))
				{
					// The line-drawing animations apply only to Line.
					if (type != ChartType.Line && animation >= ViewAnimation.LineDrawTogether)
						continue;
					SwfReader s = Render(type, animation);
					// every morph's ratio: the first frame that moves one, the last, and where each ends
					Dictionary<int, int> ratio = new Dictionary<int, int>();
					int first = int.MaxValue, last = 0;
					// Tag code 26 is a placement. New placements are counted only for morph shapes
					// (code 46). Changes without a character ID are counted only when they carry a
					// ratio, and -1 means none.
					foreach (SwfTag t in s.Tags.Where(t => t.Code == 26 && (t.Id != 0 ? s.Character(t.Id).Code == 46 : t.Ratio >= 0)))
					{
						if (t.Ratio < 65535 || t.Id == 0)
						{
							first = Math.Min(first, t.Frame);
							last = t.Frame;
						}
						// each morph moves once from 0 to 65535, never back
						Assert.True(t.Id != 0 || t.Ratio >= ratio[t.Depth], type + " " + animation);
						// A change always follows its depth's placement, so the earlier ratio is
						// already recorded.
						ratio[t.Depth] = t.Ratio;
					}
					// NoAnimation: the finished chart in the one frame, every morph at 65535; else moving from Start (frame 20) until End (frame 60), ending finished
					if (animation == ViewAnimation.NoAnimation)
						Assert.True(s.FrameCount == 1 && ratio.Values.All(r => r == 65535), type + " " + animation);
					else
						Assert.True(first == 20 && last < 60 && s.FrameCount <= 60 && s.FrameCount > 40 && ratio.Values.All(r => r == 65535), type + " " + animation);
				}
		}
	}
}
