using System;
using System.Runtime.InteropServices;

namespace Dalrivex.Charting.Components.Interop
{
	/// <summary>
	/// The SWF builder of one movie; m_pHandle holds the managed SwfMovie that does the work.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SWFBuilder
	{
		public IntPtr m_pHandle;
	}

	/// <summary>
	/// A colour with alpha, as the builder reads it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FColor
	{
		public uint m_nRed;
		public uint m_nGreen;
		public uint m_nBlue;
		public uint m_nAlpha;
	}

	/// <summary>
	/// A rectangle in twips.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FRect
	{
		public int m_nXMin;
		public int m_nYMin;
		public int m_nXMax;
		public int m_nYMax;
	}

	/// <summary>
	/// A placement matrix: scale and rotate parts in 16.16 fixed point, translation in twips.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FMatrix
	{
		public int m_nScaleX;
		public int m_nScaleY;
		public int m_nRotateSkew0;
		public int m_nRotateSkew1;
		public int m_nTranslateX;
		public int m_nTranslateY;
	}

	/// <summary>
	/// A character definition (shape, morph shape or text) owned by the builder.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FDT
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FDTDefineShape
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FDTDefineMorphShape
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FDTDefineText2
	{
		public IntPtr m_pHandle;
	}

	/// <summary>
	/// A fill style owned by the builder.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FFillStyle
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FFillStyleSolid
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FFillStyleGradient
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FFillStyleArray
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FLineStyleArray
	{
		public IntPtr m_pHandle;
	}

	/// <summary>
	/// A morph fill style owned by the builder.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FMorphFillStyle
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FMorphFillStyleSolid
	{
		public IntPtr m_pHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FMorphFillStyleGradient
	{
		public IntPtr m_pHandle;
	}

	/// <summary>
	/// A shape record built by the caller; m_nType tells which kind follows.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FShapeRec
	{
		public int m_nType;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct FShapeRecChange
	{
		public int m_nType;
		public byte m_nStateNewStyles;
		public byte m_nStateLineStyle;
		public byte m_nStateFillStyle1;
		public byte m_nStateFillStyle0;
		public byte m_nStateMoveTo;
		public int m_nMoveX;
		public int m_nMoveY;
		public uint m_nFillStyle0;
		public uint m_nFillStyle1;
		public uint m_nLineStyle;
		public FFillStyleArray* m_pFillStyles;
		public FLineStyleArray* m_pLineStyles;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FShapeRecEdgeStraight
	{
		public int m_nType;
		public int m_nDX;
		public int m_nDY;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FShapeRecEnd
	{
		public int m_nType;
	}
}
