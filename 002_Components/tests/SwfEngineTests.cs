/*
 * Drives the native movie builder through Module directly, without a FlashChart, and decodes the
 * result with SwfReader. It checks the header, the order of tags, shape bounds and colours, text
 * glyphs, placements by depth with their alpha and ratio, and the bounds a morph shape takes from
 * extra tick records. Build owns each builder's lifetime and runs a test's drawing steps between
 * initialize and finish. The last test calls the text-measuring helpers without any builder.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Dalrivex.Charting.Components.Interop;
using Xunit;

namespace Dalrivex.Charting.Tests
{
	public unsafe class SwfEngineTests
	{
		delegate void Draw(SWFBuilder* b);

		/// <summary>Builds one movie of 400 x 300 pixels at 12 frames per second through Module and reads it back.</summary>
		static SwfReader Build(Draw draw)
		{
			// The builder's memory comes from Module.@new and is initialised in place. The finally
			// block destroys and frees it even when a drawing step or an assertion throws.
			SWFBuilder* b = Module.FSWFBuilder_init((SWFBuilder*)Module.@new((uint)sizeof(SWFBuilder)));
			try
			{
				Module.FSWFBuilder_initialize(b);
				draw(b);
				Module.FSWFBuilder_finish(b);
				int length;
				// Frame size is in twips, 20 per pixel, so 8000 by 6000 is 400 by 300 pixels. The
				// bytes are copied into a managed array while the builder still exists.
				byte* p = Module.FSWFBuilder_getBinary(b, &length, 8000, 6000, 12);
				byte[] bytes = new byte[length];
				Marshal.Copy((IntPtr)p, bytes, 0, length);
				return new SwfReader(bytes);
			}
			finally
			{
				Module.FSWFBuilder_deleting_destructor(b, 1);
			}
		}

		/// <summary>
		/// Widths are in pixels: the bounds asserted below grow by half the pen on each side, which
		/// is 20 twips for width 2 and 10 for width 1.
		/// </summary>
		static LineProperties Line(Color color, int width)
		{
			LineProperties line = new LineProperties();
			line.Enabled = true;
			line.Color = color;
			line.Width = width;
			return line;
		}

		static AreaSettings Area(Color color, Color secondary, FillType type)
		{
			AreaSettings area = new AreaSettings();
			area.Color = color;
			area.SecondaryColor = secondary;
			area.FillStyle = type;
			return area;
		}

		static FontSettings Font()
		{
			FontSettings font = new FontSettings();
			font.Name = "Arial";
			font.Height = 20;
			font.Color = Color.Purple;
			return font;
		}

		[Fact]
		public void ChartMovieReadsBackAsBuilt()
		{
			SwfReader swf = Build(b =>
			{
				Module.PlaceObject(b, (FDT*)Module.ShapeCreateRectangleTag(b, new Rectangle(400, 2400, 2600, -2000), Line(Color.Black, 2),
					Area(Color.Red, Color.Yellow, FillType.LinearGradientVertical)), 1, 0, 255);
				Module.PlaceObject(b, (FDT*)Module.ShapeCreatePieTag(b, new Point(6000, 1600), 1200, 0, Module.PI / 2, null,
					Area(Color.Blue, Color.Blue, FillType.Solid)), 2, 0, 255);
				Module.PlaceObject(b, (FDT*)Module.CreateLine(b, new Point(400, 5600), new Point(7600, 3200), Line(Color.Green, 3)), 3, 0, 255);
				FMatrix m = new FMatrix();
				m.m_nScaleX = m.m_nScaleY = 56756;
				m.m_nRotateSkew0 = 32768;
				m.m_nRotateSkew1 = -32768;
				m.m_nTranslateX = 800;
				Module.FSWFBuilder_placeObject(b, (FDT*)Module.CreateText(b, "Sales", Font()), 4, &m, 255);
				Module.PlaceObject(b, (FDT*)Module.MorphShapeCreateRectangleTag(b, true, new Rectangle(4000, 5800, 800, 0), new Rectangle(4000, 3400, 800, 2400),
					null, Area(Color.Green, Color.Green, FillType.Solid)), 5, 0, 255);
				Module.ShowFrame(b);
				Module.PlaceObject(b, 5, 32768);
			});
			// The frame count is 2 with only one ShowFrame call, because finish closes the frame
			// holding the ratio change made after it.
			Assert.Equal(new[] { 6, 8000, 6000, 12, 2 }, new[] { swf.Version, swf.Width, swf.Height, swf.FrameRate, swf.FrameCount });
			// All definitions come before the first placement: three shapes, the font, the text
			// and the morph. Then come five PlaceObject2 tags, a ShowFrame, the ratio change, a
			// second ShowFrame and End.
			Assert.Equal(new[] { 9, 32, 32, 32, 48, 33, 46, 26, 26, 26, 26, 26, 1, 26, 1, 0 }, swf.Tags.ConvertAll(t => t.Code).ToArray());
			SwfTag[] places = swf.Tags.FindAll(t => t.Code == 26).ToArray();

			// the rectangle (negative height normalised) with its border, filled from red at the top to yellow
			SwfTag rect = swf.Character(places[0].Id);
			// The rectangle spans x 400 to 3000 and, with its height of -2000 turned upward, y 400
			// to 2400. Half the 40-twip border widens each side by 20.
			Assert.Equal(new[] { 380, 3020, 380, 2420 }, rect.Bounds);
			Assert.Equal(new uint[] { 0xFF0000FF, 0xFFFF00FF }, rect.Fills.ToArray());
			// the pie's quarter from 12 to 3 o'clock
			Assert.Equal(new[] { 6000, 7200, 400, 1600 }, swf.Character(places[1].Id).Bounds);
			// the text: glyphs from its font, placed turned
			SwfTag text = swf.Character(places[3].Id);
			// Color.Purple gives the RGBA value 0x800080FF; the five glyphs match the five
			// letters.
			Assert.Equal(new object[] { "Sales", 5, 0x800080FF }, new object[] { text.Text, text.Glyphs, text.Fills[0] });
			// The font holds each character once, in code order: S, a, e, l, s.
			Assert.Equal("Saels", swf.Tags[4].Text);
			Assert.Equal(new[] { 56756, 56756, 32768, -32768, 800, 0 }, places[3].Matrix);
			// the morph shape fades in and grows: ratio 0 in frame 0, 32768 from frame 1 at the same depth
			SwfTag morph = swf.Character(places[4].Id);
			// The start shape is a zero-height line at y 5800 and the end shape is the full bar up
			// to y 3400. The start colour is green with alpha 0, the end colour the same green,
			// opaque.
			Assert.Equal(new[] { 4000, 4800, 5800, 5800 }, morph.Bounds);
			Assert.Equal(new[] { 4000, 4800, 3400, 5800 }, morph.EndBounds);
			Assert.Equal(new uint[] { 0x00800000, 0x008000FF }, morph.Fills.ToArray());
			Assert.Equal(0, places[4].Ratio);
			// The change is a PlaceObject2 with no character (Id 0) in frame 1 at the same depth.
			Assert.Equal(new[] { 1, 0, 32768, places[4].Depth }, new[] { places[5].Frame, places[5].Id, places[5].Ratio, places[5].Depth });
		}

		[Fact]
		public void PlacementsAreOrderedByLogicalDepthAndChangedFromTheirFrameOn()
		{
			SwfReader swf = Build(b =>
			{
				AreaSettings area = Area(Color.Red, Color.Red, FillType.Solid);
				Module.PlaceObject(b, (FDT*)Module.ShapeCreateCircleTag(b, new Point(100, 100), 50, null, area), 7, 0, 255);
				Module.PlaceObject(b, (FDT*)Module.ShapeCreateEllipseTag(b, new Rectangle(0, 0, 100, 50), null, area), 3, 0, 255);
				Module.PlaceObject(b, (FDT*)Module.CreateText(b, "a", Font()), 7, 0, 0);
				// Set before ShowFrame, an alpha of 127 on the 0 to 255 scale becomes the
				// multiplier 128 in both depth-7 placements. The ellipse, left at 255, carries no
				// colour transform and reads as -1.
				Module.SetPlacedObjectAlpha(b, 7, 127);
				Module.ShowFrame(b);
				Module.SetPlacedObjectAlpha(b, 7, 254);
				Module.PlaceObject(b, 3, 100);
				Module.ShowFrame(b);
			});
			SwfTag[] places = swf.Tags.FindAll(t => t.Code == 26).ToArray();
			// depth 3 below both objects of depth 7, those in placement order; a ratio only for morph shapes
			Assert.Equal(new[] { 2, 1, 3, 2, 3 }, Array.ConvertAll(places, p => p.Depth));
			// alpha set in the placing frame goes into the placement, later into a change of each object at that depth
			Assert.Equal(new[] { 128, -1, 128, 256, 256 }, Array.ConvertAll(places, p => p.Alpha));
			// Circle, ellipse and text are plain shapes, not morphs, so none carries a ratio. The
			// ratio call for logical depth 3 adds no placement, leaving five.
			Assert.Equal(new[] { -1, -1, -1, -1, -1 }, Array.ConvertAll(places, p => p.Ratio));
			Assert.Equal(2, swf.FrameCount);
		}

		[Fact]
		public void AxisTickRecordsJoinTheMorphShape()
		{
			SwfReader swf = Build(b =>
			{
				FDTDefineMorphShape* axis = Module.MorphShapeCreateLineTag(b, true, new Point(1000, 5000), new Point(1000, 5000),
					new Point(1000, 5000), new Point(7000, 5000), Line(Color.Black, 1));
				uint style = Module.FDTDefineMorphShape_addLineStyle(axis, 20, Module.CreateFColorWithAlpha(Color.FromArgb(0, Color.Black)), 20, Module.CreateFColor(Color.Black));
				Module.FDTDefineMorphShape_finishStyleArrays(axis);
				// The returned index 2 follows the axis's own line style.
				Assert.Equal(2u, style);
				Module.FDTDefineMorphShape_addShapeRec(axis, (FShapeRec*)Module.FShapeRecChange_init((FShapeRecChange*)Module.@new(64), 0, 1, 0, 0, 0, 0, 0, 0, 0, style, null, null));
				for (int i = 0; i < 2; i++)
				{
					Module.FDTDefineMorphShape_addShapeRec(axis, (FShapeRec*)Module.FShapeRecChange_init((FShapeRecChange*)Module.@new(64), 0, 0, 0, 0, 1, 7000, 5000, 0, 0, 0, null, null));
					Module.FDTDefineMorphShape_addShapeRec(axis, (FShapeRec*)Module.FShapeRecEdgeStraight_init((FShapeRecEdgeStraight*)Module.@new(36), 0, 200));
				}
				for (int i = 0; i < 2; i++)
				{
					Module.FDTDefineMorphShape_addEndShapeRec(axis, (FShapeRec*)Module.FShapeRecChange_init((FShapeRecChange*)Module.@new(64), 0, 0, 0, 0, 1, 7000, 5000, 0, 0, 0, null, null));
					Module.FDTDefineMorphShape_addEndShapeRec(axis, (FShapeRec*)Module.FShapeRecEdgeStraight_init((FShapeRecEdgeStraight*)Module.@new(36), 0, 200));
				}
				Module.PlaceObject(b, (FDT*)axis, 1, 0, 255);
			});
			SwfTag morph = swf.Tags.Find(t => t.Code == 46);
			// The start axis is only the point (1000, 5000), yet the start and end bounds match.
			// The ticks added to both record lists widen them to x 990..7010 and y 4990..5210:
			// each 200-twip tick plus half the 20-twip pen.
			Assert.Equal(new[] { 990, 7010, 4990, 5210 }, morph.Bounds);
			Assert.Equal(new[] { 990, 7010, 4990, 5210 }, morph.EndBounds);
		}

		[Fact]
		public void TurnedTextMeasuresItsBoundingBox()
		{
			FontSettings font = Font();
			// Angles are in degrees. At 90 the width and height swap; at 45 the width is (w + h)
			// times cos 45°, within one twip.
			Size straight = Module.MeasureText(null, "Chart", font, 0), upright = Module.MeasureText(null, "Chart", font, 90), turned = Module.MeasureText(null, "Chart", font, 45);
			Assert.Equal(font.HeightInTwips, straight.Height);
			Assert.Equal(new Size(straight.Height, straight.Width), upright);
			Assert.InRange(turned.Width, (int)((straight.Width + straight.Height) * 0.7071) - 1, (int)((straight.Width + straight.Height) * 0.7071) + 1);
			// At 90 degrees the rectangle keeps the centre of the unturned text, (100 + w/2, 100 +
			// h/2), with width and height swapped.
			Assert.Equal(new Rectangle(100 + straight.Width / 2 - straight.Height / 2, 100 + straight.Height / 2 - straight.Width / 2, straight.Height, straight.Width),
				Module.GetTextRectangle(null, "Chart", new Point(100, 100), font, 90));
			// The prefix and suffix wrap the label text.
			Assert.Equal("$12k", Module.LabelDecorate("12", "$", "k"));
		}
	}
}
