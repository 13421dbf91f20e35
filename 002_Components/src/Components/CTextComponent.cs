/*
 * Places text labels for chart parts. It measures strings, which are first wrapped in the label's
 * prefix and suffix through Module.LabelDecorate, using the shared builder. StringPoint finds the
 * top-left corner of the unrotated text box so that the rotated box lines up with an anchor point
 * under xAlign and yAlign. PlaceText then writes a matrix that rotates the box about its centre
 * from that corner. This is why the alignment arithmetic only has to correct for the difference
 * between the rotated and unrotated sizes.
 */
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	/// <summary>
	/// Base class for chart components that draw aligned, rotated text labels.
	/// </summary>
	abstract class CTextComponent: CComponent
	{
		public CTextComponent(CComponent parent) : base(parent)
		{
		}

		public unsafe CTextComponent(SWFBuilder* swfBuilder) : base(swfBuilder)
		{
		}

		public LabelAlignX xAlign
		{
			get{return m_nxAlign;}
			set{m_nxAlign = value;}
		}
		
		public LabelAlignY yAlign
		{
			get{return m_nyAlign;}
			set{m_nyAlign = value;}
		}

		protected string StringFull(string @string, LabelProperties labelProps)
		{
			return Module.LabelDecorate(@string, labelProps.Prefix, labelProps.Suffix);
		}

		protected Point StringPoint(string @string, LabelProperties labelProps, 
			Point point, int degRotation)
		{
			return StringPoint(StringFull(@string, labelProps), labelProps.Font, point, degRotation);
		}

		/// <summary>
		/// A rotation about the box centre keeps the centre fixed, so centre alignment ignores
		/// rotation. Edge alignment shifts by half of dx or dy so that the rotated box's edge lands
		/// on the point. For example, a 40 by 10 box measured as 10 by 40 at 90 degrees gives dx =
		/// 30. With left alignment, xResult = X - 15, the centre is at X + 5, and the rotated left
		/// edge is at X.
		/// </summary>
		protected Point StringPoint(string @string, FontSettings fontSettings, 
			Point point, int degRotation)
		{
			if (@string != null && fontSettings != null && @string.Length != 0)
			{
				Size size = StringSize(@string, fontSettings, 0);
				Size sizeRotate = StringSize(@string, fontSettings, degRotation);

				int dx = size.Width - sizeRotate.Width;
				int dy = sizeRotate.Height - size.Height;

				// An alignment value outside the listed cases leaves that coordinate at 0.
				int xResult = 0, yResult = 0;
				switch(m_nxAlign)
				{
					case LabelAlignX.LabelXCenter :
						xResult = point.X - size.Width / 2;
						break;
					case LabelAlignX.LabelXLeft :
						xResult = point.X - dx / 2;
						break;
					case LabelAlignX.LabelXRight :
						xResult = dx / 2 - size.Width + point.X;
						break;
				}
				switch(m_nyAlign)
				{
					case LabelAlignY.LabelYCenter :
						yResult = point.Y - size.Height / 2;
						break;
					case LabelAlignY.LabelYBottom :
						yResult = point.Y - dy / 2 - size.Height;
						break;
					case LabelAlignY.LabelYTop :
						yResult = point.Y + dy / 2;
						break;
				}
				
				Point  labelPoint = new Point(xResult, yResult);
				return labelPoint;
			}
			// A null or empty string, or null font settings, yields (0, 0).
			return new Point();
		}

		/// <summary>
		/// Calculates the size of the specified rotated text, given 
		/// the label properties and degrees of the clockwise rotation.
		/// </summary>
		protected Size StringSize(string @string, LabelProperties labelProps, 
			int degRotation)
		{
			return StringSize(StringFull(@string, labelProps), labelProps.Font, degRotation);
		}

		/// <summary>
		/// Calculates the size of the specified rotated text, given 
		/// the font settings and degrees of the clockwise rotation.
		/// </summary>
		unsafe protected Size StringSize(string @string, FontSettings fontSettings,
			int degRotation)
		{
			return Module.MeasureText(m_pSWFBuilder, @string, fontSettings, degRotation);
		}

		protected Rectangle StringRectangle(string @string, LabelProperties labelProps, 
			Point point, int degRotation)
		{
			return StringRectangle(StringFull(@string, labelProps), labelProps.Font, point, degRotation);
		}

		/// <summary>
		/// The text rectangle is taken at the aligned position, so it reflects both the alignment
		/// and the rotation.
		/// </summary>
		unsafe protected Rectangle StringRectangle(string @string, FontSettings fontSettings, 
			Point point, int degRotation)
		{
			if (@string != null && fontSettings != null && @string.Length != 0)
			{
				Point  labelPoint = StringPoint(@string, fontSettings, point, degRotation);
				return Module.GetTextRectangle(m_pSWFBuilder, @string, 
					labelPoint, fontSettings, degRotation);
			}
			return new Rectangle();
		}

		unsafe protected FDTDefineText2* StringCreateTag(string @string, FontSettings fontSettings)
		{
			return Module.CreateText(m_pSWFBuilder, @string, fontSettings);
		}

		unsafe protected FDTDefineText2* StringCreateTag(string @string, LabelProperties labelProps)
		{
			return Module.CreateText(m_pSWFBuilder, 
				Module.LabelDecorate(@string, labelProps.Prefix, labelProps.Suffix), labelProps.Font);
		}

		/// <summary>
		/// Places the text with the top-left corner of its unturned box at the given point,
		/// turned clockwise about the box centre, invisible until its alpha is set.
		/// </summary>
		unsafe protected void PlaceText(FDTDefineText2* text, Size size, Point point, int degRotation, int depth)
		{
			// The matrix entries are 16.16 fixed point, so 1.0 is 65536. The translation equals
			// point plus the box centre minus the rotated centre, so the box turns about its own
			// centre. At 90 degrees with a 40 by 10 box, the translation is X + 25 and Y - 15, and
			// the centre (20, 5) maps back onto itself.
			double angle = degRotation * Module.PI / 180, cos = System.Math.Cos(angle), sin = System.Math.Sin(angle);
			FMatrix matrix = new FMatrix();
			matrix.m_nScaleX = matrix.m_nScaleY = (int)(cos * 65536);
			matrix.m_nRotateSkew0 = (int)(sin * 65536);
			matrix.m_nRotateSkew1 = -matrix.m_nRotateSkew0;
			matrix.m_nTranslateX = point.X + (int)((size.Width * (1 - cos) + size.Height * sin) / 2);
			matrix.m_nTranslateY = point.Y + (int)((size.Height * (1 - cos) - size.Width * sin) / 2);
			Module.FSWFBuilder_placeObject(m_pSWFBuilder, (FDT*)text, depth, &matrix, 0);
		}

		protected LabelAlignX m_nxAlign;
		protected LabelAlignY m_nyAlign;
	}
}
