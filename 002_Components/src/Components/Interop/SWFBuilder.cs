using System;
using System.Runtime.InteropServices;
using Dalrivex.Charting.Components.Interop;

/// <summary>
/// The SWF builder behind Module's former externs: builder-owned objects are native structs whose m_pHandle leads to the managed object.
/// </summary>
internal partial class Module
{
	#region Memory

	/// <summary>
	/// The block is zero-filled and at least one byte long, so size 0 still gives a distinct,
	/// non-null block.
	/// </summary>
	public static unsafe void* @new(uint size)
	{
		byte* p = (byte*)Marshal.AllocHGlobal((int)Math.Max(size, 1));
		for (uint i = 0; i < size; i++)
			p[i] = 0;
		return p;
	}

	public static unsafe void delete(void* pointer)
	{
		// Null is ignored.
		if (pointer != null)
			Marshal.FreeHGlobal((IntPtr)pointer);
	}

	public static unsafe void* allocate_buffer(uint size)
	{
		return @new(size);
	}

	public static unsafe void free_buffer(void* pointer)
	{
		delete(pointer);
	}

	/// <summary>
	/// The handle is valid only between FSWFBuilder_init and FSWFBuilder_destructor.
	/// </summary>
	static unsafe SwfMovie Movie(SWFBuilder* e)
	{
		return (SwfMovie)GCHandle.FromIntPtr(e->m_pHandle).Target;
	}

	/// <summary>The managed object behind a builder-owned struct (its first field is m_pHandle).</summary>
	static unsafe object Target(void* e)
	{
		// Reads the first pointer-sized field of the struct as a GCHandle.
		return GCHandle.FromIntPtr(*(IntPtr*)e).Target;
	}

	/// <summary>The colour as RGBA; the builder takes the FColor (null: transparent black).</summary>
	static unsafe uint Rgba(SwfMovie movie, FColor* c)
	{
		// The movie takes the colour even when it is null.
		movie.Own(c);
		// Each channel is masked to 8 bits; r 255, g 128, b 0, a 255 gives 0xFF8000FF.
		return c == null ? 0 : (c->m_nRed & 255) << 24 | (c->m_nGreen & 255) << 16 | (c->m_nBlue & 255) << 8 | (c->m_nAlpha & 255);
	}

	#endregion

	#region Builder

	public static unsafe SWFBuilder* FSWFBuilder_init(SWFBuilder* e)
	{
		// The GCHandle keeps the movie alive while only the native struct refers to it.
		e->m_pHandle = GCHandle.ToIntPtr(GCHandle.Alloc(new SwfMovie()));
		return e;
	}

	public static unsafe void FSWFBuilder_destructor(SWFBuilder* e)
	{
		// The handle is zeroed below, so a second destructor call does nothing.
		if (e->m_pHandle == IntPtr.Zero)
			return;
		Movie(e).Reset();
		GCHandle.FromIntPtr(e->m_pHandle).Free();
		e->m_pHandle = IntPtr.Zero;
	}

	public static unsafe void FSWFBuilder_initialize(SWFBuilder* e)
	{
		Movie(e).Reset();
	}

	public static unsafe void ShowFrame(SWFBuilder* e)
	{
		Movie(e).ShowFrame();
	}

	public static unsafe void FSWFBuilder_finish(SWFBuilder* e)
	{
		Movie(e).Finish();
	}

	public static unsafe byte* FSWFBuilder_getBinary(SWFBuilder* e, int* length, int width, int height, int frameRate)
	{
		byte[] bytes = Movie(e).Write(width, height, frameRate);
		byte* p = (byte*)@new((uint)bytes.Length);
		Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
		// The movie takes the copied buffer, as it takes colours and records.
		Movie(e).Own(p);
		*length = bytes.Length;
		return p;
	}

	public static unsafe void FSWFBuilder_placeObject(SWFBuilder* e, FDT* character, int depth, FMatrix* matrix, byte alpha)
	{
		// A null matrix places the character with no matrix; the ratio is always 0 here.
		Movie(e).Place(Target(character), depth, 0, alpha, matrix == null ? null : new int[] { matrix->m_nScaleX, matrix->m_nScaleY,
			matrix->m_nRotateSkew0, matrix->m_nRotateSkew1, matrix->m_nTranslateX, matrix->m_nTranslateY });
	}

	#endregion

	#region Styles

	public static unsafe FColor* FColor_init(FColor* e, uint r, uint g, uint b)
	{
		// The alpha defaults to 255, opaque.
		return FColor_init(e, r, g, b, 255);
	}

	public static unsafe FColor* FColor_init(FColor* e, uint r, uint g, uint b, uint a)
	{
		e->m_nRed = r;
		e->m_nGreen = g;
		e->m_nBlue = b;
		e->m_nAlpha = a;
		return e;
	}

	public static unsafe FFillStyleSolid* FSWFBuilder_createSolidFillStyle(SWFBuilder* e, FColor* color)
	{
		SwfMovie movie = Movie(e);
		SwfFill fill = new SwfFill();
		fill.m_nColor1 = Rgba(movie, color);
		// A plain fill is stored as an equal start/end pair so that all fills share one layout
		// with morph fills.
		return (FFillStyleSolid*)movie.Wrap(new SwfFill[] { fill, fill });
	}

	/// <summary>
	/// A gradient from startColor to endColor over a box of width x height around (centerX, centerY):
	/// (true, true) linear from top to bottom, (true, false) linear from left to right, (false, false) radial from the centre point.
	/// </summary>
	public static unsafe FFillStyleGradient* FSWFBuilder_createGradientFillStyle(SWFBuilder* e, bool linear, bool vertical, int width, int height, int centerX, int centerY, FColor* startColor, FColor* endColor)
	{
		SwfMovie movie = Movie(e);
		SwfFill fill = Gradient(linear, vertical, width, height, centerX, centerY, Rgba(movie, startColor), Rgba(movie, endColor));
		return (FFillStyleGradient*)movie.Wrap(new SwfFill[] { fill, fill });
	}

	static SwfFill Gradient(bool linear, bool vertical, int width, int height, int centerX, int centerY, uint color1, uint color2)
	{
		SwfFill fill = new SwfFill();
		// 0x10 and 0x12 are the SWF type codes for linear and radial gradients.
		fill.m_nType = linear ? 0x10 : 0x12;
		fill.m_nColor1 = color1;
		fill.m_nColor2 = color2;
		// the gradient square is 32768 twips wide (radial: radius 16384); a radial one reaches half the diagonal
		int w = Math.Max(Math.Abs(width), 1), h = Math.Max(Math.Abs(height), 1), s = (int)(Math.Sqrt((double)w * w + (double)h * h) * 2);
		// Zero sizes are raised to 1 so the matrix never scales to nothing; for width 300 and
		// height 400 a radial scale is 500 * 2 = 1000.
		fill.m_pMatrix = !linear ? new int[] { s, s, 0, 0, centerX, centerY } : vertical ? new int[] { 0, 0, h * 2, -w * 2, centerX, centerY }
			: new int[] { w * 2, h * 2, 0, 0, centerX, centerY };
		return fill;
	}

	public static unsafe FMorphFillStyleSolid* FSWFBuilder_createMorphSolidFillStyle(SWFBuilder* e, FColor* startColor, FColor* endColor)
	{
		SwfMovie movie = Movie(e);
		SwfFill start = new SwfFill(), end = new SwfFill();
		start.m_nColor1 = Rgba(movie, startColor);
		end.m_nColor1 = Rgba(movie, endColor);
		return (FMorphFillStyleSolid*)movie.Wrap(new SwfFill[] { start, end });
	}

	/// <summary>
	/// A morph gradient: the gradient of createGradientFillStyle on box 1 in the start state and on box 2 in the end state.
	/// </summary>
	public static unsafe FMorphFillStyleGradient* FSWFBuilder_createMorphGradientFillStyle(SWFBuilder* e, bool linear, bool vertical, int width1, int height1, int centerX1, int centerY1, int width2, int height2, int centerX2, int centerY2, FColor* startColor1, FColor* endColor1, FColor* startColor2, FColor* endColor2)
	{
		SwfMovie movie = Movie(e);
		return (FMorphFillStyleGradient*)movie.Wrap(new SwfFill[] {
			Gradient(linear, vertical, width1, height1, centerX1, centerY1, Rgba(movie, startColor1), Rgba(movie, endColor1)),
			Gradient(linear, vertical, width2, height2, centerX2, centerY2, Rgba(movie, startColor2), Rgba(movie, endColor2)) });
	}

	#endregion

	#region Shapes

	/// <summary>
	/// A shape of one outline with a fill (null: none) and a line (width &lt; 0: none).
	/// </summary>
	internal static unsafe FDTDefineShape* CreateShape(SWFBuilder* e, SwfPath path, int width, FColor* color, FFillStyle* fill)
	{
		SwfMovie movie = Movie(e);
		SwfShape shape = new SwfShape();
		shape.m_pMovie = movie;
		uint c = Rgba(movie, color);
		// A plain shape uses one outline as both start and end, with the same line colour for
		// both.
		shape.Add(path, path, fill == null ? null : (SwfFill[])Target(fill), width, c, c);
		return (FDTDefineShape*)movie.Wrap(shape);
	}

	/// <summary>
	/// A morph shape from outline 1 to outline 2 with a morph fill (null: none) and a line (width &lt; 0: none) from color1 to color2.
	/// </summary>
	internal static unsafe FDTDefineMorphShape* CreateMorphShape(SWFBuilder* e, SwfPath path1, SwfPath path2, FMorphFillStyle* fill, int width, FColor* color1, FColor* color2)
	{
		SwfMovie movie = Movie(e);
		SwfShape shape = new SwfShape();
		shape.m_pMovie = movie;
		shape.m_bMorph = true;
		shape.Add(path1, path2, fill == null ? null : (SwfFill[])Target(fill), width, Rgba(movie, color1), Rgba(movie, color2));
		return (FDTDefineMorphShape*)movie.Wrap(shape);
	}

	/// <summary>
	/// A rectangle; borderWidth -1 draws no border, fill null no fill.
	/// </summary>
	public static unsafe FDTDefineShape* FSWFBuilder_createShapePack(SWFBuilder* e, int x1, int y1, int x2, int y2, int borderWidth, FColor* borderColor, FFillStyle* fill)
	{
		// The corners are put in order first, so either corner may come first.
		return CreateShape(e, SwfPath.Rectangle(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2)), borderWidth, borderColor, fill);
	}

	public static unsafe FDTDefineShape* FSWFBuilder_createLineW(SWFBuilder* e, int x1, int y1, int x2, int y2, int width, FColor* color)
	{
		// A negative width is raised to 0, so a line always has a line style; CreateShape takes a
		// negative width as no line.
		return CreateShape(e, SwfPath.Line(x1, y1, x2, y2), Math.Max(width, 0), color, null);
	}

	public static unsafe FShapeRecChange* FShapeRecChange_init(FShapeRecChange* e, uint stateNewStyles, uint stateLineStyle, uint stateFillStyle1, uint stateFillStyle0, uint stateMoveTo, int moveX, int moveY, uint fillStyle0, uint fillStyle1, uint lineStyle, FFillStyleArray* fillStyles, FLineStyleArray* lineStyles)
	{
		e->m_nType = SwfRec.Change;
		// The state flags are cut to a byte; Record then treats any nonzero value as set.
		e->m_nStateNewStyles = (byte)stateNewStyles;
		e->m_nStateLineStyle = (byte)stateLineStyle;
		e->m_nStateFillStyle1 = (byte)stateFillStyle1;
		e->m_nStateFillStyle0 = (byte)stateFillStyle0;
		e->m_nStateMoveTo = (byte)stateMoveTo;
		e->m_nMoveX = moveX;
		e->m_nMoveY = moveY;
		e->m_nFillStyle0 = fillStyle0;
		e->m_nFillStyle1 = fillStyle1;
		e->m_nLineStyle = lineStyle;
		e->m_pFillStyles = fillStyles;
		e->m_pLineStyles = lineStyles;
		return e;
	}

	public static unsafe FShapeRecEdgeStraight* FShapeRecEdgeStraight_init(FShapeRecEdgeStraight* e, int dx, int dy)
	{
		e->m_nType = SwfRec.Straight;
		e->m_nDX = dx;
		e->m_nDY = dy;
		return e;
	}

	/// <summary>The managed copy of a style change or straight edge record; the shape's movie takes the record.</summary>
	static unsafe SwfRec Record(SwfShape shape, FShapeRec* rec)
	{
		shape.m_pMovie.Own(rec);
		// Only Straight records are read as edges; every other type is read as a style change.
		if (rec->m_nType == SwfRec.Straight)
			return SwfRec.Edge(((FShapeRecEdgeStraight*)rec)->m_nDX, ((FShapeRecEdgeStraight*)rec)->m_nDY);
		FShapeRecChange* c = (FShapeRecChange*)rec;
		SwfRec r = SwfRec.MoveTo(c->m_nMoveX, c->m_nMoveY);
		r.m_bMoveTo = c->m_nStateMoveTo != 0;
		r.m_bLine = c->m_nStateLineStyle != 0;
		r.m_bFill0 = c->m_nStateFillStyle0 != 0;
		r.m_bFill1 = c->m_nStateFillStyle1 != 0;
		r.m_nLine = (int)c->m_nLineStyle;
		r.m_nFill0 = (int)c->m_nFillStyle0;
		r.m_nFill1 = (int)c->m_nFillStyle1;
		return r;
	}

	public static unsafe void FDTDefineMorphShape_addShapeRec(FDTDefineMorphShape* e, FShapeRec* shapeRec)
	{
		SwfShape shape = (SwfShape)Target(e);
		shape.m_pStart.Add(Record(shape, shapeRec));
	}

	public static unsafe void FDTDefineMorphShape_addEndShapeRec(FDTDefineMorphShape* e, FShapeRec* shapeRec)
	{
		SwfShape shape = (SwfShape)Target(e);
		shape.m_pEnd.Add(Record(shape, shapeRec));
	}

	/// <summary>
	/// Closes the style lists before records follow; the builder keeps styles and records apart until the movie is written, so nothing is left to do.
	/// </summary>
	public static unsafe void FDTDefineMorphShape_finishStyleArrays(FDTDefineMorphShape* e)
	{
	}

	/// <summary>
	/// Adds a morph line style (start width and colour, end width and colour) and returns its 1-based index.
	/// </summary>
	public static unsafe uint FDTDefineMorphShape_addLineStyle(FDTDefineMorphShape* e, uint width1, FColor* color1, uint width2, FColor* color2)
	{
		SwfShape shape = (SwfShape)Target(e);
		shape.m_pLines.Add(new uint[] { width1, Rgba(shape.m_pMovie, color1), width2, Rgba(shape.m_pMovie, color2) });
		// The count after adding is the 1-based index of the new style.
		return (uint)shape.m_pLines.Count;
	}

	#endregion

	#region Text

	public static unsafe int FSWFBuilder_getFontPtr(SWFBuilder* e, sbyte* fontName, bool bold, bool italic)
	{
		SwfMovie movie = Movie(e);
		// The name is read up to its terminating zero, in the system default encoding.
		SwfFace face = SwfFace.Get(new string(fontName, 0, Length(fontName), System.Text.Encoding.Default), bold, italic);
		// A face is listed once per movie, and its id is its 1-based position in the list.
		if (!movie.m_pFonts.Contains(face))
			movie.m_pFonts.Add(face);
		return movie.m_pFonts.IndexOf(face) + 1;
	}

	static unsafe int Length(sbyte* text)
	{
		int n = 0;
		while (text[n] != 0)
			n++;
		return n;
	}

	/// <summary>
	/// A one-line text in the font (an id of FSWFBuilder_getFontPtr), colour and height (twips); top-left corner at (0,0), baseline at the ascent.
	/// </summary>
	public static unsafe FDTDefineText2* FSWFBuilder_createSimpleText(SWFBuilder* e, sbyte* text, FColor* color, int font, int height)
	{
		SwfMovie movie = Movie(e);
		SwfText t = new SwfText();
		// An id of 0 or one past the list makes the List indexer throw
		// ArgumentOutOfRangeException.
		t.m_pFace = movie.m_pFonts[font - 1];
		t.m_pText = new string(text, 0, Length(text), System.Text.Encoding.Default);
		t.m_nColor = Rgba(movie, color);
		t.m_nHeight = height;
		movie.m_pTexts.Add(t);
		return (FDTDefineText2*)movie.Wrap(t);
	}

	#endregion
}
