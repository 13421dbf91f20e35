using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dalrivex.Charting.Components.Interop
{
	/// <summary>
	/// One shape record: a style change (absolute move), a straight edge or a curved edge (deltas).
	/// </summary>
	internal class SwfRec
	{
		public const int Change = 0, Straight = 1, Curved = 2;
		public int m_nKind;
		public bool m_bMoveTo, m_bFill0, m_bFill1, m_bLine;
		public int m_nFill0, m_nFill1, m_nLine;
		/// <summary>Change: the move position; edges: the anchor delta (from the control point for curves).</summary>
		public int m_nX, m_nY;
		/// <summary>Curved edge: the control point delta.</summary>
		public int m_nCX, m_nCY;

		public static SwfRec Edge(int dx, int dy)
		{
			SwfRec r = new SwfRec();
			r.m_nKind = Straight;
			r.m_nX = dx;
			r.m_nY = dy;
			return r;
		}

		public SwfRec Clone()
		{
			return (SwfRec)MemberwiseClone();
		}

		public static SwfRec MoveTo(int x, int y)
		{
			SwfRec r = new SwfRec();
			r.m_bMoveTo = true;
			r.m_nX = x;
			r.m_nY = y;
			return r;
		}

		/// <summary>
		/// Bounds (xmin, xmax, ymin, ymax) of the points the edges reach, grown by inflate on each side.
		/// </summary>
		public static int[] Bounds(List<SwfRec> recs, int inflate)
		{
			int x = 0, y = 0;
			int[] b = null;
			foreach (SwfRec r in recs)
			{
				if (r.m_nKind == Change)
				{
					if (r.m_bMoveTo)
					{
						x = r.m_nX;
						y = r.m_nY;
					}
					continue;
				}
				b = Grow(Grow(b, x, y), x += r.m_nCX, y += r.m_nCY);
				b = Grow(b, x += r.m_nX, y += r.m_nY);
			}
			return b == null ? new int[4] : new int[] { b[0] - inflate, b[1] + inflate, b[2] - inflate, b[3] + inflate };
		}

		static int[] Grow(int[] b, int x, int y)
		{
			if (b == null)
				return new int[] { x, x, y, y };
			b[0] = Math.Min(b[0], x);
			b[1] = Math.Max(b[1], x);
			b[2] = Math.Min(b[2], y);
			b[3] = Math.Max(b[3], y);
			return b;
		}
	}

	/// <summary>
	/// A figure outline in absolute coordinates: {x, y} points reached by lines, {cx, cy, x, y} by quadratic curves.
	/// </summary>
	internal class SwfPath
	{
		public List<double[]> m_pSegs = new List<double[]>();
		public bool m_bClosed;

		public static SwfPath Line(double x1, double y1, double x2, double y2)
		{
			SwfPath p = new SwfPath();
			p.m_pSegs.Add(new double[] { x1, y1 });
			p.m_pSegs.Add(new double[] { x2, y2 });
			return p;
		}

		public static SwfPath Polygon(System.Drawing.Point[] points, bool closed)
		{
			SwfPath p = new SwfPath();
			foreach (System.Drawing.Point point in points)
				p.m_pSegs.Add(new double[] { point.X, point.Y });
			p.m_bClosed = closed;
			return p;
		}

		public static SwfPath Rectangle(double x1, double y1, double x2, double y2)
		{
			SwfPath p = Line(x1, y1, x2, y1);
			p.m_pSegs.Add(new double[] { x2, y2 });
			p.m_pSegs.Add(new double[] { x1, y2 });
			p.m_bClosed = true;
			return p;
		}

		/// <summary>
		/// A slice of the ellipse (cx, cy, rx, ry) from angle start, sweep radians clockwise from 12 o'clock;
		/// a full turn gives the whole ellipse (it ends where it starts, so it needs no closing edge).
		/// </summary>
		public static SwfPath Pie(double cx, double cy, double rx, double ry, double start, double sweep)
		{
			SwfPath p = new SwfPath();
			bool full = Math.Abs(sweep) >= 2 * Math.PI - 1e-9;
			if (!full)
				p.m_pSegs.Add(new double[] { cx, cy });
			int n = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / (Math.PI / 4) - 1e-9));
			double step = sweep / n, k = 1 / Math.Cos(step / 2);
			p.m_pSegs.Add(new double[] { cx + rx * Math.Sin(start), cy - ry * Math.Cos(start) });
			for (int i = 1; i <= n; i++)
			{
				double a = full && i == n ? start : start + step * i, m = start + step * (i - 0.5);
				p.m_pSegs.Add(new double[] { cx + rx * k * Math.Sin(m), cy - ry * k * Math.Cos(m), cx + rx * Math.Sin(a), cy - ry * Math.Cos(a) });
			}
			p.m_bClosed = !full;
			return p;
		}

		/// <summary>
		/// Twice the signed area; positive when the outline runs clockwise on screen (y down).
		/// </summary>
		public double Area()
		{
			double s = 0;
			for (int i = 0; i < m_pSegs.Count; i++)
			{
				double[] a = m_pSegs[i], b = m_pSegs[(i + 1) % m_pSegs.Count];
				s += a[a.Length - 2] * b[b.Length - 1] - b[b.Length - 2] * a[a.Length - 1];
			}
			return s;
		}

		/// <summary>
		/// The records drawing this outline: a move (with the fill on the inner side when fill > 0, the line style when line > 0), then the edges.
		/// </summary>
		public List<SwfRec> Records(int fill, int line, double orientation)
		{
			List<SwfRec> recs = new List<SwfRec>();
			if (m_pSegs.Count == 0)
				return recs;
			int x = R(m_pSegs[0][0]), y = R(m_pSegs[0][1]);
			SwfRec s = SwfRec.MoveTo(x, y);
			if (fill > 0 && orientation >= 0)
				s.m_nFill1 = fill;
			else if (fill > 0)
				s.m_nFill0 = fill;
			s.m_bFill1 = s.m_nFill1 > 0;
			s.m_bFill0 = s.m_nFill0 > 0;
			s.m_nLine = line;
			s.m_bLine = line > 0;
			recs.Add(s);
			for (int i = 1; i <= m_pSegs.Count; i++)
			{
				double[] g = i < m_pSegs.Count ? m_pSegs[i] : m_bClosed ? m_pSegs[0] : null;
				if (g == null)
					break;
				SwfRec e = SwfRec.Edge(0, 0);
				if (g.Length == 4)
				{
					e.m_nKind = SwfRec.Curved;
					e.m_nCX = R(g[0]) - x;
					e.m_nCY = R(g[1]) - y;
					x += e.m_nCX;
					y += e.m_nCY;
				}
				e.m_nX = R(g[g.Length - 2]) - x;
				e.m_nY = R(g[g.Length - 1]) - y;
				x += e.m_nX;
				y += e.m_nY;
				recs.Add(e);
			}
			return recs;
		}

		static int R(double v)
		{
			return (int)Math.Round(v);
		}
	}

	/// <summary>
	/// A fill: type 0x00 solid (m_nColor1), 0x10 linear or 0x12 radial gradient (m_nColor1 to m_nColor2 through m_pMatrix).
	/// </summary>
	internal class SwfFill
	{
		public int m_nType;
		public uint m_nColor1, m_nColor2;
		public int[] m_pMatrix;
	}

	/// <summary>
	/// A shape (DefineShape3) or a morph shape (DefineMorphShape); styles and records of the start and the end state.
	/// </summary>
	internal class SwfShape
	{
		public SwfMovie m_pMovie;
		public bool m_bMorph;
		/// <summary>Fills: start and end state.</summary>
		public List<SwfFill[]> m_pFills = new List<SwfFill[]>();
		/// <summary>Line styles: start width, start colour, end width, end colour.</summary>
		public List<uint[]> m_pLines = new List<uint[]>();
		public List<SwfRec> m_pStart = new List<SwfRec>(), m_pEnd = new List<SwfRec>();

		/// <summary>
		/// Adds the outlines of the two states with the given fill (null: none) and line style (width &lt; 0: none).
		/// </summary>
		public void Add(SwfPath path1, SwfPath path2, SwfFill[] fill, int width, uint color1, uint color2)
		{
			if (fill != null)
				m_pFills.Add(fill);
			if (width >= 0)
				m_pLines.Add(new uint[] { (uint)width, color1, (uint)width, color2 });
			double orientation = path1.Area() != 0 ? path1.Area() : path2.Area();
			m_pStart.AddRange(path1.Records(fill != null ? m_pFills.Count : 0, width >= 0 ? m_pLines.Count : 0, orientation));
			if (m_bMorph)
				m_pEnd.AddRange(path2.Records(0, 0, orientation));
		}

		/// <summary>
		/// The end records matched one to one with the start records: every start style change gets a move in the end state.
		/// </summary>
		public List<SwfRec> EndEdges(List<SwfRec> start)
		{
			List<SwfRec> end = new List<SwfRec>(), e = Merge(m_pEnd);
			int j = 0, x = 0, y = 0;
			foreach (SwfRec s in start)
			{
				if (s.m_nKind == SwfRec.Change)
				{
					if (j < e.Count && e[j].m_nKind == SwfRec.Change)
					{
						if (e[j].m_bMoveTo)
						{
							x = e[j].m_nX;
							y = e[j].m_nY;
						}
						j++;
					}
					end.Add(SwfRec.MoveTo(x, y));
					continue;
				}
				while (j < e.Count && e[j].m_nKind == SwfRec.Change)
					j++;
				SwfRec r = j < e.Count ? e[j++] : SwfRec.Edge(0, 0);
				x += r.m_nCX + r.m_nX;
				y += r.m_nCY + r.m_nY;
				end.Add(r);
			}
			return end;
		}

		/// <summary>
		/// The records with each run of style changes merged into one.
		/// </summary>
		public static List<SwfRec> Merge(List<SwfRec> recs)
		{
			List<SwfRec> list = new List<SwfRec>();
			SwfRec last = null;
			foreach (SwfRec r in recs)
			{
				if (r.m_nKind == SwfRec.Change && !r.m_bMoveTo && !r.m_bFill0 && !r.m_bFill1 && !r.m_bLine)
					continue;
				if (r.m_nKind != SwfRec.Change || last == null || last.m_nKind != SwfRec.Change)
				{
					list.Add(last = r.m_nKind == SwfRec.Change ? r.Clone() : r);
					continue;
				}
				if (r.m_bMoveTo)
				{
					last.m_bMoveTo = true;
					last.m_nX = r.m_nX;
					last.m_nY = r.m_nY;
				}
				if (r.m_bFill0)
				{
					last.m_bFill0 = true;
					last.m_nFill0 = r.m_nFill0;
				}
				if (r.m_bFill1)
				{
					last.m_bFill1 = true;
					last.m_nFill1 = r.m_nFill1;
				}
				if (r.m_bLine)
				{
					last.m_bLine = true;
					last.m_nLine = r.m_nLine;
				}
			}
			return list;
		}

		public int MaxWidth(int state)
		{
			uint w = 0;
			foreach (uint[] l in m_pLines)
				w = Math.Max(w, l[state * 2]);
			return (int)w;
		}
	}

	/// <summary>
	/// A one-line text (DefineText2) in a font, colour and height (twips).
	/// </summary>
	internal class SwfText
	{
		public SwfFace m_pFace;
		public string m_pText;
		public uint m_nColor;
		public int m_nHeight;
	}

	/// <summary>
	/// One placement in a frame: a new character (m_pChar) or a change of an earlier placement (m_pPlaced).
	/// </summary>
	internal class SwfPlace
	{
		public object m_pChar;
		public SwfPlace m_pPlaced;
		public int m_nDepth, m_nOrder, m_nFrame, m_nSwfDepth;
		/// <summary>Morph ratio and alpha multiplier (8.8); -1 = not set.</summary>
		public int m_nRatio = -1, m_nAlpha = -1;
		public int[] m_pMatrix;
	}

	/// <summary>
	/// The movie a builder makes: characters, frames of placements, and the native memory it owns.
	/// </summary>
	internal partial class SwfMovie
	{
		HashSet<IntPtr> m_pOwned = new HashSet<IntPtr>();
		List<GCHandle> m_pHandles = new List<GCHandle>();
		public List<SwfFace> m_pFonts = new List<SwfFace>();
		public List<SwfText> m_pTexts = new List<SwfText>();
		List<List<SwfPlace>> m_pFrames = new List<List<SwfPlace>>();
		List<SwfPlace> m_pPlaced = new List<SwfPlace>();
		bool m_bFinished;

		public SwfMovie()
		{
			Reset();
		}

		/// <summary>
		/// Frees what the movie owns and starts an empty one.
		/// </summary>
		public void Reset()
		{
			foreach (IntPtr p in m_pOwned)
				Marshal.FreeHGlobal(p);
			foreach (GCHandle h in m_pHandles)
				h.Free();
			m_pOwned.Clear();
			m_pHandles.Clear();
			m_pFonts.Clear();
			m_pTexts.Clear();
			m_pFrames.Clear();
			m_pPlaced.Clear();
			m_pFrames.Add(new List<SwfPlace>());
			m_bFinished = false;
		}

		public unsafe void Own(void* p)
		{
			if (p != null)
				m_pOwned.Add((IntPtr)p);
		}

		/// <summary>
		/// Native memory holding a handle to o (the m_pHandle of an interop struct), freed with the movie.
		/// </summary>
		public unsafe void* Wrap(object o)
		{
			GCHandle h = GCHandle.Alloc(o);
			m_pHandles.Add(h);
			IntPtr* p = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
			*p = GCHandle.ToIntPtr(h);
			Own(p);
			return p;
		}

		List<SwfPlace> Frame
		{
			get { return m_pFrames[m_pFrames.Count - 1]; }
		}

		public void Place(object character, int depth, int ratio, int alpha, int[] matrix)
		{
			SwfPlace p = new SwfPlace();
			p.m_pChar = character;
			p.m_nDepth = depth;
			p.m_nOrder = m_pPlaced.Count;
			p.m_nFrame = m_pFrames.Count;
			p.m_pMatrix = matrix;
			SwfShape shape = character as SwfShape;
			p.m_nRatio = shape != null && shape.m_bMorph ? Math.Max(0, ratio) : -1;
			p.m_nAlpha = alpha < 255 ? Math.Max(0, alpha) * 256 / 255 : -1;
			m_pPlaced.Add(p);
			Frame.Add(p);
		}

		/// <summary>
		/// Sets the ratio (-1: unchanged) and the alpha multiplier (8.8; -1: unchanged) of everything placed at depth, from this frame on.
		/// </summary>
		public void Change(int depth, int ratio, int alpha)
		{
			foreach (SwfPlace placed in m_pPlaced)
			{
				SwfShape shape = placed.m_pChar as SwfShape;
				bool setRatio = ratio >= 0 && shape != null && shape.m_bMorph;
				if (placed.m_nDepth != depth || !setRatio && alpha < 0)
					continue;
				SwfPlace p = placed.m_nFrame == m_pFrames.Count ? placed : Frame.Find(c => c.m_pPlaced == placed);
				if (p == null)
				{
					p = new SwfPlace();
					p.m_pPlaced = placed;
					Frame.Add(p);
				}
				if (setRatio)
					p.m_nRatio = ratio;
				if (alpha >= 0)
					p.m_nAlpha = alpha;
			}
		}

		public void ShowFrame()
		{
			if (!m_bFinished)
				m_pFrames.Add(new List<SwfPlace>());
		}

		public void Finish()
		{
			if (!m_bFinished && Frame.Count == 0 && m_pFrames.Count > 1)
				m_pFrames.RemoveAt(m_pFrames.Count - 1);
			m_bFinished = true;
		}
	}
}
