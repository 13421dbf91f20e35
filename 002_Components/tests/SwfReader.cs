using System;
using System.Collections.Generic;
using System.Text;

namespace Dalrivex.Charting.Tests
{
	/// <summary>
	/// One tag of a movie, with what the tests look at decoded.
	/// </summary>
	public class SwfTag
	{
		public int Code, Frame;
		public byte[] Body;
		/// <summary>Definitions: the character id. PlaceObject2: the placed character (0 when it changes a placed one).</summary>
		public int Id;
		/// <summary>Shapes: bounds (xmin, xmax, ymin, ymax); morph shapes: start bounds, EndBounds the end bounds.</summary>
		public int[] Bounds, EndBounds;
		/// <summary>Shapes: the colours (RGBA) of the fill styles, gradients giving both; morph shapes: start and end colour of each.</summary>
		public List<uint> Fills = new List<uint>();
		/// <summary>PlaceObject2: depth, ratio and alpha multiplier (8.8, 256 = opaque) or -1 when not given, matrix (sx, sy, r0, r1, tx, ty).</summary>
		public int Depth, Ratio = -1, Alpha = -1;
		public int[] Matrix;
		/// <summary>DefineFont2: the characters of its glyphs. DefineText2: its glyph count and text (through its font).</summary>
		public string Text;
		public int Glyphs;
	}

	/// <summary>
	/// Reads an uncompressed SWF file: header, tags per frame, shapes, morph shapes, PlaceObject2, DefineFont2 and DefineText2.
	/// </summary>
	public class SwfReader
	{
		public int Version, Width, Height, FrameRate, FrameCount;
		public List<SwfTag> Tags = new List<SwfTag>();
		byte[] m_pData;
		int m_nPos, m_nBit;

		public SwfReader(byte[] swf)
		{
			m_pData = swf;
			// Only uncompressed files are accepted, and the 32-bit length at offset 4 must equal
			// the whole array's length.
			if (Encoding.ASCII.GetString(swf, 0, 3) != "FWS" || BitConverter.ToInt32(swf, 4) != swf.Length)
				throw new FormatException("not an uncompressed SWF file");
			Version = swf[3];
			m_nPos = 8;
			int[] frame = Rect();
			Width = frame[1];
			Height = frame[3];
			// The frame rate is 8.8 fixed point; shifting keeps the whole part, so 0x1800 gives
			// 24.
			FrameRate = U16() >> 8;
			FrameCount = U16();
			Dictionary<int, string> fonts = new Dictionary<int, string>();
			for (int n = 0; m_nPos < swf.Length;)
			{
				// The low 6 bits hold the length and the upper 10 bits the code; a length of 63
				// means a 32-bit length follows.
				int head = U16(), length = head & 63;
				if (length == 63)
					length = (int)U32();
				SwfTag t = new SwfTag();
				t.Code = head >> 6;
				t.Frame = n;
				t.Body = new byte[length];
				Array.Copy(swf, m_nPos, t.Body, 0, length);
				// The end is taken before decoding because Decode may read only part of the body;
				// resetting the position skips the rest.
				int end = m_nPos + length;
				Decode(t, fonts);
				m_nPos = end;
				m_nBit = 0;
				Tags.Add(t);
				// ShowFrame keeps the frame it closes; the tags after it belong to the next frame.
				if (t.Code == 1)
					n++;
			}
		}

		/// <summary>The tags of one frame (0-based), its ShowFrame included.</summary>
		public List<SwfTag> Frame(int frame)
		{
			return Tags.FindAll(t => t.Frame == frame);
		}

		/// <summary>The definition of a character.</summary>
		public SwfTag Character(int id)
		{
			// PlaceObject2 also fills Id with the placed character, so it is excluded.
			return Tags.Find(t => t.Id == id && t.Code != 26);
		}

		void Decode(SwfTag t, Dictionary<int, string> fonts)
		{
			switch (t.Code)
			{
				case 32:
					t.Id = U16();
					t.Bounds = Rect();
					Fills(t, false);
					break;
				case 46:
					t.Id = U16();
					t.Bounds = Rect();
					t.EndBounds = Rect();
					U32();
					Fills(t, true);
					break;
				case 26:
					int flags = U8();
					t.Depth = U16();
					if ((flags & 2) != 0)
						t.Id = U16();
					if ((flags & 4) != 0)
						t.Matrix = Matrix();
					if ((flags & 8) != 0)
					{
						bool add = Bits(1) != 0, mult = Bits(1) != 0;
						int nbits = Bits(4);
						int[] terms = new int[8];
						for (int i = 0; i < (add ? 8 : 4) && (mult || add); i++)
							terms[i] = SBits(nbits);
						t.Alpha = mult ? terms[3] : 256;
						Align();
					}
					if ((flags & 16) != 0)
						t.Ratio = U16();
					break;
				case 48:
					t.Id = U16();
					int fontFlags = U8();
					U8();
					int nameLength = U8();
					m_nPos += nameLength;
					int count = U16(), offsetSize = (fontFlags & 8) != 0 ? 4 : 2, table = m_nPos;
					// The code table offset is stored just after the glyph offsets and is relative
					// to their start. With 3 glyphs and 2-byte offsets, it is read at table + 6.
					int codes = table + (offsetSize == 4 ? BitConverter.ToInt32(m_pData, table + count * 4) : BitConverter.ToUInt16(m_pData, table + count * 2));
					StringBuilder chars = new StringBuilder();
					for (int i = 0; i < count; i++)
						chars.Append((char)BitConverter.ToUInt16(m_pData, codes + 2 * i));
					fonts[t.Id] = t.Text = chars.ToString();
					break;
				case 33:
					t.Id = U16();
					t.Bounds = Rect();
					Matrix();
					int glyphBits = U8(), advanceBits = U8(), font = 0;
					StringBuilder text = new StringBuilder();
					for (int recordFlags = U8(); recordFlags != 0; recordFlags = U8())
					{
						if ((recordFlags & 8) != 0)
							font = U16();
						if ((recordFlags & 4) != 0)
							t.Fills.Add(U32BE());
						// This skips the x offset, the y offset and the text height that follows a
						// font id.
						m_nPos += ((recordFlags & 1) != 0 ? 2 : 0) + ((recordFlags & 2) != 0 ? 2 : 0) + ((recordFlags & 8) != 0 ? 2 : 0);
						int glyphs = U8();
						for (int i = 0; i < glyphs; i++)
						{
							int index = Bits(glyphBits);
							SBits(advanceBits);
							// Fonts must be defined earlier in the file; an unknown font or index
							// gives '?'.
							text.Append(fonts.ContainsKey(font) && index < fonts[font].Length ? fonts[font][index] : '?');
						}
						t.Glyphs += glyphs;
						Align();
					}
					t.Text = text.ToString();
					break;
			}
		}

		void Fills(SwfTag t, bool morph)
		{
			int count = U8();
			if (count == 255)
				count = U16();
			for (int i = 0; i < count; i++)
			{
				int type = U8();
				if (type == 0)
				{
					t.Fills.Add(U32BE());
					if (morph)
						t.Fills.Add(U32BE());
					continue;
				}
				Matrix();
				if (morph)
					Matrix();
				// The low 4 bits give the gradient record count; each record is a ratio byte and a
				// colour, doubled for morphs.
				int records = U8() & 15;
				for (int r = 0; r < records * (morph ? 2 : 1); r++)
				{
					U8();
					t.Fills.Add(U32BE());
				}
			}
		}

		int U8()
		{
			Align();
			return m_pData[m_nPos++];
		}

		int U16()
		{
			return U8() | U8() << 8;
		}

		uint U32()
		{
			return (uint)(U16() | U16() << 16);
		}

		uint U32BE()
		{
			return (uint)(U8() << 24 | U8() << 16 | U8() << 8 | U8());
		}

		int Bits(int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++)
			{
				v = v << 1 | (m_pData[m_nPos] >> (7 - m_nBit)) & 1;
				if (++m_nBit == 8)
				{
					m_nBit = 0;
					m_nPos++;
				}
			}
			return v;
		}

		int SBits(int count)
		{
			int v = Bits(count);
			// The top bit is the sign, so 4 bits of 1110 (14) give -2.
			return count > 0 && (v >> (count - 1)) != 0 ? v - (1 << count) : v;
		}

		int[] Rect()
		{
			int n = Bits(5);
			int[] r = { SBits(n), SBits(n), SBits(n), SBits(n) };
			Align();
			return r;
		}

		int[] Matrix()
		{
			// Scale defaults to 1.0 in 16.16; only translation has no presence bit.
			int[] m = { 65536, 65536, 0, 0, 0, 0 };
			for (int k = 0; k < 3; k++)
			{
				if (k < 2 && Bits(1) == 0)
					continue;
				int n = Bits(5);
				m[2 * k] = SBits(n);
				m[2 * k + 1] = SBits(n);
			}
			Align();
			return m;
		}

		void Align()
		{
			if (m_nBit != 0)
				m_nPos++;
			m_nBit = 0;
		}
	}
}
