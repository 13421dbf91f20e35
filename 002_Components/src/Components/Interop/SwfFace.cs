/*
 * Supplies text advances and glyph outlines for SWF text from System.Drawing fonts. Get hands out
 * one face per name, bold and italic combination from a static cache under a lock, so all movies
 * share it. Positions and Glyph measure or trace each character once and keep the result under a
 * lock on the face. They return pen positions in twips or outlines as shape records in EM units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Dalrivex.Charting.Components.Interop
{
	/// <summary>
	/// A font face: glyph outlines (EM square of 1024) and advances from System.Drawing, shared by all movies.
	/// </summary>
	internal class SwfFace
	{
		public const int Em = 1024;
		static Dictionary<string, SwfFace> s_pFaces = new Dictionary<string, SwfFace>();

		public string m_pName;
		public bool m_bBold, m_bItalic;
		/// <summary>Ascent and descent in EM units.</summary>
		public double m_fAscent, m_fDescent;
		FontFamily m_pFamily;
		FontStyle m_nStyle;
		Graphics m_pGraphics;
		Font m_pFont;
		StringFormat m_pFormat;
		Dictionary<char, double> m_pAdvances = new Dictionary<char, double>();
		Dictionary<char, List<SwfRec>> m_pGlyphs = new Dictionary<char, List<SwfRec>>();

		/// <summary>
		/// The face of that name and style; an unknown name gives the default sans-serif family.
		/// </summary>
		public static SwfFace Get(string name, bool bold, bool italic)
		{
			string key = name + "|" + bold + "|" + italic;
			lock (s_pFaces)
			{
				SwfFace face;
				if (!s_pFaces.TryGetValue(key, out face))
					s_pFaces[key] = face = new SwfFace(name, bold, italic);
				return face;
			}
		}

		SwfFace(string name, bool bold, bool italic)
		{
			m_pName = name == null ? "" : name;
			m_bBold = bold;
			m_bItalic = italic;
			try
			{
				// FontFamily throws ArgumentException for a name that is not installed, and that
				// falls back to the generic sans-serif family.
				m_pFamily = new FontFamily(m_pName);
			}
			catch (ArgumentException)
			{
				m_pFamily = FontFamily.GenericSansSerif;
			}
			// A style the family lacks drops to Regular, so the metrics and the font below use a
			// style that exists.
			m_nStyle = (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0);
			if (!m_pFamily.IsStyleAvailable(m_nStyle))
				m_nStyle = FontStyle.Regular;
			// Family metrics come in design units, and dividing by the EM height rescales them to
			// the 1024 EM: an ascent of 1854 in a 2048 EM gives 927.
			double em = m_pFamily.GetEmHeight(m_nStyle);
			m_fAscent = m_pFamily.GetCellAscent(m_nStyle) * Em / em;
			m_fDescent = m_pFamily.GetCellDescent(m_nStyle) * Em / em;
			m_pGraphics = Graphics.FromImage(new Bitmap(1, 1));
			// A font Em pixels high makes the measured widths come out in EM units directly.
			m_pFont = new Font(m_pFamily, Em, m_nStyle, GraphicsUnit.Pixel);
			m_pFormat = new StringFormat(StringFormat.GenericTypographic);
			// Trailing spaces are measured so a lone space gets its advance instead of zero.
			m_pFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
		}

		/// <summary>
		/// The pen positions (twips) before each character and after the last one, at the given height.
		/// </summary>
		public int[] Positions(string text, int height)
		{
			int[] pos = new int[text.Length + 1];
			double x = 0;
			// The face is shared between movies, so the advance cache and the Graphics object are
			// used under the face's lock.
			lock (this)
				for (int i = 0; i < text.Length; i++)
				{
					double advance;
					if (!m_pAdvances.TryGetValue(text[i], out advance))
						m_pAdvances[text[i]] = advance = m_pGraphics.MeasureString(text[i].ToString(), m_pFont, 100000, m_pFormat).Width;
					x += advance;
					// Each position is rounded from the running total, not summed from rounded
					// advances, so errors don't add up: advances of 300 EM at height 100 give 29,
					// 59, 88. Empty text gives {0}.
					pos[i + 1] = (int)Math.Round(x * height / Em);
				}
			return pos;
		}

		/// <summary>
		/// The outline of a character (EM units, baseline at y = 0), filled with fill style 1.
		/// </summary>
		public List<SwfRec> Glyph(char c)
		{
			lock (this)
			{
				List<SwfRec> recs;
				// A character with no outline, such as a space, caches an empty list.
				if (m_pGlyphs.TryGetValue(c, out recs))
					return recs;
				List<SwfPath> contours = new List<SwfPath>();
				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddString(c.ToString(), m_pFamily, (int)m_nStyle, Em, new PointF(0, 0), StringFormat.GenericTypographic);
					PointF[] pts = path.PointCount > 0 ? path.PathPoints : new PointF[0];
					byte[] types = path.PointCount > 0 ? path.PathTypes : new byte[0];
					SwfPath p = null;
					for (int i = 0; i < pts.Length; i++)
					{
						// AddString puts the top of the line at y = 0, so subtracting the ascent
						// moves the baseline to y = 0.
						double[] pt = { pts[i].X, pts[i].Y - m_fAscent };
						// Each Start point opens a contour that is always closed, so the path's
						// close flags are not read.
						if (((PathPointType)types[i] & PathPointType.PathTypeMask) == PathPointType.Start)
						{
							contours.Add(p = new SwfPath());
							p.m_bClosed = true;
							p.m_pSegs.Add(pt);
						}
						else if (((PathPointType)types[i] & PathPointType.PathTypeMask) == PathPointType.Bezier3 && i + 2 < pts.Length)
						{
							// a cubic curve, split in two halves, each drawn as a quadratic one
							double[] a = p.m_pSegs[p.m_pSegs.Count - 1], b = pt, d = new double[] { pts[i + 2].X, pts[i + 2].Y - m_fAscent };
							double[] c2 = { pts[i + 1].X, pts[i + 1].Y - m_fAscent };
							// The de Casteljau split at t = 0.5: m lies on the curve, ab and abc
							// are the first half's controls, bcd and cd the second's.
							double[] ab = Mid(a, b), bc = Mid(b, c2), cd = Mid(c2, d), abc = Mid(ab, bc), bcd = Mid(bc, cd), m = Mid(abc, bcd);
							p.m_pSegs.Add(Quad(a, ab, abc, m));
							p.m_pSegs.Add(Quad(m, bcd, cd, d));
							i += 2;
						}
						else
							p.m_pSegs.Add(pt);
					}
				}
				// The contour with the largest absolute area sets one orientation for all, so
				// every contour puts fill style 1 on the same side as the outer outline.
				double orientation = 0;
				foreach (SwfPath p in contours)
					if (Math.Abs(p.Area()) > Math.Abs(orientation))
						orientation = p.Area();
				recs = new List<SwfRec>();
				foreach (SwfPath p in contours)
					recs.AddRange(p.Records(1, 0, orientation));
				m_pGlyphs[c] = recs;
				return recs;
			}
		}

		/// <summary>
		/// Averages the end points, the last two numbers of each array, so a four-number curve
		/// segment can be passed as well.
		/// </summary>
		static double[] Mid(double[] a, double[] b)
		{
			return new double[] { (a[a.Length - 2] + b[b.Length - 2]) / 2, (a[a.Length - 1] + b[b.Length - 1]) / 2 };
		}

		/// <summary>
		/// Approximates a cubic half by one quadratic with control (3(c1 + c2) - p0 - p3) / 4,
		/// ending at p3. Only p0's last two numbers are read, since it may be a curve segment.
		/// </summary>
		static double[] Quad(double[] p0, double[] c1, double[] c2, double[] p3)
		{
			double x0 = p0[p0.Length - 2], y0 = p0[p0.Length - 1];
			return new double[] { (3 * (c1[0] + c2[0]) - x0 - p3[0]) / 4, (3 * (c1[1] + c2[1]) - y0 - p3[1]) / 4, p3[0], p3[1] };
		}
	}
}
