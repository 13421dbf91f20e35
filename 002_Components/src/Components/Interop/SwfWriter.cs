/*
 * Builds SWF binary data in memory and turns a SwfMovie into a complete uncompressed file.
 * SwfWriter packs fields into a MemoryStream, and any whole-byte write first pads a partly filled
 * byte with zero bits. SwfMovie.Write puts each tag body in its own SwfWriter, so its length is
 * known before Tag writes the header. It assigns SWF depths and gathers the glyphs each font
 * needs. It then emits each character definition in the frame where that character is first
 * placed, ahead of that frame's placement tags, and finally puts the header, with the total file
 * length, in front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dalrivex.Charting.Components.Interop
{
	/// <summary>
	/// Writes SWF fields: bytes little-endian, bit fields most significant bit first.
	/// </summary>
	internal class SwfWriter
	{
		MemoryStream m_pStream = new MemoryStream();
		/// <summary>
		/// Bits not yet flushed to the stream, and how many of them there are (0 to 7 between
		/// calls).
		/// </summary>
		int m_nBits, m_nBitCount;

		/// <summary>
		/// Takes the low count bits of value, highest first, so negatives come out in two's
		/// complement. For example, Bits(5, 3) appends 1, 0, 1, and Bits(-1, 2) appends 1, 1.
		/// </summary>
		public void Bits(int value, int count)
		{
			for (int i = count - 1; i >= 0; i--)
			{
				m_nBits = (m_nBits << 1) | ((value >> i) & 1);
				if (++m_nBitCount == 8)
				{
					m_pStream.WriteByte((byte)m_nBits);
					m_nBits = m_nBitCount = 0;
				}
			}
		}

		public void Align()
		{
			if (m_nBitCount > 0)
				Bits(0, 8 - m_nBitCount);
		}

		public void UI8(int value)
		{
			Align();
			m_pStream.WriteByte((byte)value);
		}

		/// <summary>
		/// Low byte first: 0x1234 is written as 0x34, 0x12.
		/// </summary>
		public void UI16(int value)
		{
			UI8(value);
			UI8(value >> 8);
		}

		public void UI32(int value)
		{
			UI16(value);
			UI16(value >> 16);
		}

		/// <summary>
		/// Writes the four bytes of color from the most significant down: 0x11223344 gives 11 22 33
		/// 44.
		/// </summary>
		public void Rgba(uint color)
		{
			UI8((int)(color >> 24));
			UI8((int)(color >> 16));
			UI8((int)(color >> 8));
			UI8((int)color);
		}

		public void Write(byte[] bytes)
		{
			Align();
			m_pStream.Write(bytes, 0, bytes.Length);
		}

		public byte[] ToArray()
		{
			Align();
			return m_pStream.ToArray();
		}

		public int Length
		{
			get { return (int)m_pStream.Length; }
		}

		/// <summary>Bits of a signed field holding v.</summary>
		public static int SBits(int v)
		{
			// Complementing a negative value lets one loop count magnitude bits, and n starts at 1
			// for the sign bit. Examples: 5 gives 4, -4 gives 3, and 0 and -1 give 1.
			if (v < 0)
				v = ~v;
			int n = 1;
			for (; v != 0; v >>= 1)
				n++;
			return n;
		}

		/// <summary>Bits of an unsigned field holding v.</summary>
		public static int UBits(int v)
		{
			// 0 needs 0 bits, 1 needs 1 and 5 needs 3; DefineShape uses this so index 0 stays free
			// for "no style".
			int n = 0;
			for (; v != 0; v >>= 1)
				n++;
			return n;
		}

		/// <summary>Signed values sharing one bit count, written first in nbits bits.</summary>
		public void Signed(int nbits, params int[] values)
		{
			int n = 0;
			foreach (int v in values)
				n = Math.Max(n, SBits(v));
			Bits(n, nbits);
			foreach (int v in values)
				Bits(v, n);
		}

		/// <summary>RECT of bounds (xmin, xmax, ymin, ymax).</summary>
		public void Rect(int[] b)
		{
			Align();
			// The five-bit count covers all four bounds. For example, {0, 8000, 0, 6000}: 8000
			// needs 14 signed bits, so 5 + 4 × 14 = 61 bits, padded to 8 bytes.
			Signed(5, b);
			Align();
		}

		/// <summary>MATRIX of (scaleX, scaleY, rotateSkew0, rotateSkew1, translateX, translateY); null is the identity.</summary>
		public void Matrix(int[] m)
		{
			if (m == null)
				m = new int[] { 65536, 65536, 0, 0, 0, 0 };
			Align();
			// 65536 is 1.0 in 16.16, so the scale and rotate parts are written only when they
			// differ from the identity. Translation is always written: the identity costs 9 bits,
			// which become 2 bytes.
			bool scale = m[0] != 65536 || m[1] != 65536, rotate = m[2] != 0 || m[3] != 0;
			Bits(scale ? 1 : 0, 1);
			if (scale)
				Signed(5, m[0], m[1]);
			Bits(rotate ? 1 : 0, 1);
			if (rotate)
				Signed(5, m[2], m[3]);
			Signed(5, m[4], m[5]);
			Align();
		}

		/// <summary>SHAPE records with their end record, byte aligned.</summary>
		public void Records(List<SwfRec> recs, int fillBits, int lineBits)
		{
			foreach (SwfRec r in recs)
			{
				if (r.m_nKind == SwfRec.Change)
				{
					// A change with no flags would be six zero bits, exactly the end record
					// written below, so it is dropped.
					if (!r.m_bMoveTo && !r.m_bFill0 && !r.m_bFill1 && !r.m_bLine)
						continue;
					// A zero type bit followed by a zero new-styles bit; the next four bits say
					// which optional fields follow.
					Bits(0, 2);
					Bits(r.m_bLine ? 1 : 0, 1);
					Bits(r.m_bFill1 ? 1 : 0, 1);
					Bits(r.m_bFill0 ? 1 : 0, 1);
					Bits(r.m_bMoveTo ? 1 : 0, 1);
					if (r.m_bMoveTo)
						Signed(5, r.m_nX, r.m_nY);
					if (r.m_bFill0)
						Bits(r.m_nFill0, fillBits);
					if (r.m_bFill1)
						Bits(r.m_nFill1, fillBits);
					if (r.m_bLine)
						Bits(r.m_nLine, lineBits);
					continue;
				}
				bool curved = r.m_nKind == SwfRec.Curved;
				// Bit count shared by every delta of the edge, at least 2 because it is stored
				// less 2 in four bits. For example, a straight edge of dx 100, dy 0 needs 8 bits.
				int n = Math.Max(2, Math.Max(Math.Max(SBits(r.m_nX), SBits(r.m_nY)), Math.Max(SBits(r.m_nCX), SBits(r.m_nCY))));
				Bits(curved ? 2 : 3, 2);
				Bits(n - 2, 4);
				if (curved)
				{
					Bits(r.m_nCX, n);
					Bits(r.m_nCY, n);
					Bits(r.m_nX, n);
					Bits(r.m_nY, n);
				}
				else if (r.m_nX != 0 && r.m_nY != 0)
				{
					Bits(1, 1);
					Bits(r.m_nX, n);
					Bits(r.m_nY, n);
				}
				else
				{
					// One-axis line: a general-line bit of 0, then 1 for vertical or 0 for
					// horizontal, then only the non-zero delta. dx 100, dy 0 writes 00 and then
					// 100 in 8 bits.
					Bits(r.m_nX == 0 ? 1 : 0, 2);
					Bits(r.m_nX == 0 ? r.m_nY : r.m_nX, n);
				}
			}
			Bits(0, 6);
			Align();
		}

		/// <summary>Appends a tag with its header (long form from 63 bytes).</summary>
		public void Tag(int code, SwfWriter body)
		{
			byte[] bytes = body == null ? new byte[0] : body.ToArray();
			// Short header holds code << 6 plus the length; 63 marks a long header with a UI32
			// length. For example, code 26 with a 10-byte body gives 1674, written as 0x8A 0x06.
			UI16((code << 6) | Math.Min(bytes.Length, 63));
			if (bytes.Length >= 63)
				UI32(bytes.Length);
			Write(bytes);
		}
	}

	internal partial class SwfMovie
	{
		/// <summary>
		/// The SWF file (uncompressed, version 6) of the movie: frame size 0,0,width,height twips, frame rate in frames per second.
		/// </summary>
		public byte[] Write(int width, int height, int frameRate)
		{
			// Finish drops a trailing empty frame, so the frame count written below matches the
			// frames emitted.
			Finish();
			SwfWriter w = new SwfWriter(), tags = new SwfWriter();
			SwfWriter bg = new SwfWriter();
			bg.Write(new byte[] { 255, 255, 255 });
			tags.Tag(9, bg);
			// each placement gets its own depth, ordered by logical depth and placement order
			List<SwfPlace> order = new List<SwfPlace>(m_pPlaced);
			// Ties in logical depth keep placement order, so a later placement at the same depth
			// draws above an earlier one; SWF depths then run 1, 2, 3… with no gaps.
			order.Sort((a, b) => a.m_nDepth != b.m_nDepth ? a.m_nDepth.CompareTo(b.m_nDepth) : a.m_nOrder.CompareTo(b.m_nOrder));
			for (int i = 0; i < order.Count; i++)
				order[i].m_nSwfDepth = i + 1;
			// the glyphs of each font: every character its texts use, in order
			Dictionary<SwfFace, List<char>> glyphs = new Dictionary<SwfFace, List<char>>();
			foreach (SwfText t in m_pTexts)
			{
				if (!glyphs.ContainsKey(t.m_pFace))
					glyphs[t.m_pFace] = new List<char>();
				foreach (char c in t.m_pText)
					if (!glyphs[t.m_pFace].Contains(c))
						glyphs[t.m_pFace].Add(c);
			}
			// Sorting fixes each glyph's index; DefineFont writes glyphs and DefineText looks up
			// indexes in this same sorted list.
			foreach (List<char> list in glyphs.Values)
				list.Sort();
			// Holds fonts and characters in one numbering. A text's font gets its id just before
			// the text, both as ids.Count + 1, so ids start at 1 and never repeat.
			Dictionary<object, int> ids = new Dictionary<object, int>();
			foreach (List<SwfPlace> frame in m_pFrames)
			{
				foreach (SwfPlace p in frame)
					if (p.m_pChar != null && !ids.ContainsKey(p.m_pChar))
					{
						SwfText text = p.m_pChar as SwfText;
						if (text != null && !ids.ContainsKey(text.m_pFace))
							tags.Tag(48, DefineFont(ids[text.m_pFace] = ids.Count + 1, text.m_pFace, glyphs[text.m_pFace]));
						int id = ids[p.m_pChar] = ids.Count + 1;
						if (text != null)
							tags.Tag(33, DefineText(id, text, ids[text.m_pFace], glyphs[text.m_pFace]));
						else if (((SwfShape)p.m_pChar).m_bMorph)
							tags.Tag(46, DefineMorphShape(id, (SwfShape)p.m_pChar));
						else
							tags.Tag(32, DefineShape(id, (SwfShape)p.m_pChar));
					}
				foreach (SwfPlace p in frame)
				{
					SwfWriter t = new SwfWriter();
					bool isNew = p.m_pChar != null;
					// One flag bit for each optional field written below (ratio, colour
					// transform); a new placement sets the character and matrix bits, while a
					// change of an earlier placement sets only the move bit.
					t.UI8((p.m_nRatio >= 0 ? 0x10 : 0) | (p.m_nAlpha >= 0 ? 0x08 : 0) | (isNew ? 0x06 : 0x01));
					t.UI16(isNew ? p.m_nSwfDepth : p.m_pPlaced.m_nSwfDepth);
					if (isNew)
					{
						t.UI16(ids[p.m_pChar]);
						t.Matrix(p.m_pMatrix);
					}
					if (p.m_nAlpha >= 0)
					{
						// Flags mean no add terms and multiply terms present; red, green and blue
						// multiply by 256 (1.0 in 8.8), and only alpha changes.
						t.Bits(1, 2);
						t.Signed(4, 256, 256, 256, p.m_nAlpha);
					}
					if (p.m_nRatio >= 0)
						t.UI16(p.m_nRatio);
					tags.Tag(26, t);
				}
				// An empty tag 1 closes each frame; the empty tag 0 after the loop ends the tag
				// list.
				tags.Tag(1, null);
			}
			tags.Tag(0, null);
			w.Write(Encoding.ASCII.GetBytes("FWS"));
			w.UI8(6);
			SwfWriter head = new SwfWriter();
			head.Rect(new int[] { 0, width, 0, height });
			// The frame rate goes in as 8.8 fixed point, so 12 fps is stored as 3072.
			head.UI16(frameRate << 8);
			head.UI16(m_pFrames.Count);
			byte[] rest = head.ToArray(), body = tags.ToArray();
			// 8 counts the signature, version byte and this length field itself.
			w.UI32(8 + rest.Length + body.Length);
			w.Write(rest);
			w.Write(body);
			return w.ToArray();
		}

		static void Styles<T>(SwfWriter w, List<T> styles, Action<T> write)
		{
			// A count of 255 or more is written as the marker 255 followed by a UI16 count.
			if (styles.Count < 255)
				w.UI8(styles.Count);
			else
			{
				w.UI8(255);
				w.UI16(styles.Count);
			}
			foreach (T s in styles)
				write(s);
		}

		/// <summary>The two gradient records (Color1 at ratio 0, Color2 at 255); a morph gradient when end is given.</summary>
		static void Gradient(SwfWriter w, SwfFill start, SwfFill end)
		{
			w.UI8(2);
			for (int k = 0; k < 2; k++)
			{
				w.UI8(k * 255);
				w.Rgba(k == 0 ? start.m_nColor1 : start.m_nColor2);
				if (end != null)
				{
					w.UI8(k * 255);
					w.Rgba(k == 0 ? end.m_nColor1 : end.m_nColor2);
				}
			}
		}

		SwfWriter DefineShape(int id, SwfShape shape)
		{
			SwfWriter w = new SwfWriter();
			w.UI16(id);
			// Bounds grow by half the widest line so strokes on the outline stay inside.
			w.Rect(SwfRec.Bounds(shape.m_pStart, shape.MaxWidth(0) / 2));
			Styles(w, shape.m_pFills, f =>
			{
				w.UI8(f[0].m_nType);
				if (f[0].m_nType == 0)
					w.Rgba(f[0].m_nColor1);
				else
				{
					w.Matrix(f[0].m_pMatrix);
					Gradient(w, f[0], null);
				}
			});
			Styles(w, shape.m_pLines, l =>
			{
				w.UI16((int)l[0]);
				w.Rgba(l[1]);
			});
			int fillBits = SwfWriter.UBits(shape.m_pFills.Count), lineBits = SwfWriter.UBits(shape.m_pLines.Count);
			w.Bits(fillBits, 4);
			w.Bits(lineBits, 4);
			w.Records(shape.m_pStart, fillBits, lineBits);
			return w;
		}

		SwfWriter DefineMorphShape(int id, SwfShape shape)
		{
			// Start changes are merged first, so EndEdges can pair each start record with exactly
			// one end record.
			List<SwfRec> start = SwfShape.Merge(shape.m_pStart), end = shape.EndEdges(start);
			SwfWriter w = new SwfWriter(), styles = new SwfWriter();
			w.UI16(id);
			w.Rect(SwfRec.Bounds(start, shape.MaxWidth(0) / 2));
			w.Rect(SwfRec.Bounds(end, shape.MaxWidth(1) / 2));
			Styles(styles, shape.m_pFills, f =>
			{
				styles.UI8(f[0].m_nType);
				if (f[0].m_nType == 0)
				{
					styles.Rgba(f[0].m_nColor1);
					styles.Rgba(f[1].m_nColor1);
				}
				else
				{
					styles.Matrix(f[0].m_pMatrix);
					styles.Matrix(f[1].m_pMatrix);
					Gradient(styles, f[0], f[1]);
				}
			});
			Styles(styles, shape.m_pLines, l =>
			{
				styles.UI16((int)l[0]);
				styles.UI16((int)l[2]);
				styles.Rgba(l[1]);
				styles.Rgba(l[3]);
			});
			int fillBits = SwfWriter.UBits(shape.m_pFills.Count), lineBits = SwfWriter.UBits(shape.m_pLines.Count);
			styles.Bits(fillBits, 4);
			styles.Bits(lineBits, 4);
			styles.Records(start, fillBits, lineBits);
			byte[] bytes = styles.ToArray();
			// Offset from here to the end records, covering the styles and the start records, so a
			// reader can skip straight to the end shape.
			w.UI32(bytes.Length);
			w.Write(bytes);
			// Zero fill and line index bits: the end records carry only moves and edges, never
			// style indexes.
			w.UI8(0);
			w.Records(end, 0, 0);
			return w;
		}

		SwfWriter DefineFont(int id, SwfFace face, List<char> chars)
		{
			List<byte[]> shapes = new List<byte[]>();
			int total = 0;
			foreach (char c in chars)
			{
				SwfWriter g = new SwfWriter();
				// Each glyph declares 1 fill-index bit and 0 line bits, matching Records(…, 1, 0).
				g.Bits(1, 4);
				g.Bits(0, 4);
				g.Records(face.Glyph(c), 1, 0);
				shapes.Add(g.ToArray());
				total += shapes[shapes.Count - 1].Length;
			}
			// Offsets switch to 32 bits once the offset table plus the glyph shapes would pass
			// 65535 bytes.
			bool wide = (chars.Count + 1) * 2 + total > 65535;
			byte[] name = Encoding.UTF8.GetBytes(face.m_pName);
			SwfWriter w = new SwfWriter();
			w.UI16(id);
			// 0x04 matches the 16-bit character codes written at the end.
			w.UI8((wide ? 0x08 : 0) | 0x04 | (face.m_bItalic ? 0x02 : 0) | (face.m_bBold ? 0x01 : 0));
			w.UI8(0);
			w.UI8(Math.Min(name.Length, 255));
			w.Write(new List<byte>(name).GetRange(0, Math.Min(name.Length, 255)).ToArray());
			w.UI16(chars.Count);
			// The table has one entry per glyph plus one for the end of the last shape. For
			// example, two narrow glyphs of 10 and 12 bytes give 6, 16, 28.
			int offset = (chars.Count + 1) * (wide ? 4 : 2);
			for (int i = 0; i <= chars.Count; i++)
			{
				if (wide)
					w.UI32(offset);
				else
					w.UI16(offset);
				if (i < chars.Count)
					offset += shapes[i].Length;
			}
			foreach (byte[] s in shapes)
				w.Write(s);
			foreach (char c in chars)
				w.UI16(c);
			return w;
		}

		SwfWriter DefineText(int id, SwfText text, int fontId, List<char> chars)
		{
			int[] pos = text.m_pFace.Positions(text.m_pText, text.m_nHeight);
			// Ascent and descent are rescaled from SwfFace.Em units to the text height and
			// rounded.
			int ascent = (int)Math.Round(text.m_pFace.m_fAscent * text.m_nHeight / SwfFace.Em);
			int descent = (int)Math.Round(text.m_pFace.m_fDescent * text.m_nHeight / SwfFace.Em);
			int advanceBits = 1;
			for (int i = 0; i < text.m_pText.Length; i++)
				advanceBits = Math.Max(advanceBits, SwfWriter.SBits(pos[i + 1] - pos[i]));
			// Glyph indexes need at least 1 bit, even for a one-glyph font.
			int glyphBits = Math.Max(1, SwfWriter.UBits(chars.Count));
			SwfWriter w = new SwfWriter();
			w.UI16(id);
			w.Rect(new int[] { 0, pos[text.m_pText.Length], 0, ascent + descent });
			w.Matrix(null);
			w.UI8(glyphBits);
			w.UI8(advanceBits);
			// The glyph count of a record is one byte, so long text is split into runs of at most
			// 255.
			for (int start = 0; start < text.m_pText.Length; start += 255)
			{
				int count = Math.Min(255, text.m_pText.Length - start);
				// The first record sets font, colour, x offset, y offset and height; later records
				// set only their x offset.
				w.UI8(start == 0 ? 0x8F : 0x81);
				if (start == 0)
				{
					w.UI16(fontId);
					w.Rgba(text.m_nColor);
				}
				w.UI16(pos[start]);
				if (start == 0)
				{
					// The y offset equals the ascent, which puts the baseline one ascent below the
					// top of the bounds.
					w.UI16(ascent);
					w.UI16(text.m_nHeight);
				}
				w.UI8(count);
				for (int i = start; i < start + count; i++)
				{
					w.Bits(chars.IndexOf(text.m_pText[i]), glyphBits);
					w.Bits(pos[i + 1] - pos[i], advanceBits);
				}
				w.Align();
			}
			// A zero byte ends the text records.
			w.UI8(0);
			return w;
		}
	}
}
