using System;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	///<summary>
	///Defines a class for column histogram.
	///</summary>
	internal abstract class CColumnView : CVerticalNumberView
	{
		protected CColumnView(CNonAxisView pOldView) : base(pOldView)
		{
		}


		protected abstract Rectangle	GetRectangle(int nSeries, int nCategory);

		protected abstract void			Animation0(uint frameNumber);
		protected abstract void			Animation1(uint frameNumber);
		protected abstract void			Animation2(uint frameNumber);
		protected abstract void			Animation3(uint frameNumber);
		protected abstract void			Animation4(uint frameNumber);

		///<summary>
		///Create SWF tags for view with defined frameNumber.
		///</summary>
		///<param name="frameNumber">Number of frame. Only frames, which are greater or are equal to
		///BeginFrame and are less than EndFrame, are created.</param>
		public override void	WriteSWFFrame(uint frameNumber)
		{
			// Frames before m_nFirstFrame only reach the base. A zero item frame count, or an
			// unknown animation type, draws everything at once with Animation0.
			if (!IsWroteToSWF())
			{
				base.WriteSWFFrame(frameNumber);
				
				if ((frameNumber >= m_nFirstFrame) && (!IsWroteToSWFEx()))
				{
					if (m_nItemFramesCount == 0)
					{
						Animation0(frameNumber);
					}
					else
					{
						switch (this.m_pProps.Animation.Type)
						{
							case ViewAnimation.AppearTogether:
								Animation1(frameNumber);
								break;
							case ViewAnimation.AppearSequential:
								Animation2(frameNumber);
								break;
							case ViewAnimation.GrowTogether:
								Animation3(frameNumber);
								break;
							case ViewAnimation.GrowSequential:
								Animation4(frameNumber);
								break;
							default:
								Animation0(frameNumber);
								break;
						}
					}

					base.WriteSWFFrame(frameNumber);
				}
			}
		}

		///<summary>
		///Write SWF tag for component with number nCategory.
		///</summary>
		///<param name="isAppearing">Name flag which defines whether top/upper side of rectangle corresponding to component
		///will be displayed save when the rectangle size is changed.</param>
		///<param name="nCategory">Category number.</param>
		protected unsafe void	WriteTag(bool isAppearing, int nSeries, int nCategory, Rectangle fromRect)
		{
			
			Rectangle rect = GetRectangle(nSeries, nCategory);

			// An empty rectangle writes no tag.
			if (!rect.IsEmpty)
			{
				ViewItemProperties	viewItem;
				AreaProperties		areaProp;
				FDTDefineMorphShape*	pMorph;
				
				viewItem = m_pProps.ViewItems[nCategory];
				if (viewItem.Enabled)
				{
					if (viewItem.Area.Enabled)
					{
						areaProp = viewItem.Area;
					}
					else
					{
						areaProp = null;
					}

					pMorph = MorphShapeCreateRectangleTag(isAppearing, fromRect, rect, viewItem, areaProp);

					// One layer per series and category pair, below the labels. Example: depth
					// 100, 3 categories, 2 label layers, series 1, category 2: 100-3-2-2 = 93.
					Module.PlaceObject(m_pSWFBuilder, (FDT *) pMorph, (int)m_nDepth - m_pData.GetLength(1)*nSeries - nCategory - (int)m_pLabels.DepthLayers(), 0, 255);
				}
			}
		}
	}
}
