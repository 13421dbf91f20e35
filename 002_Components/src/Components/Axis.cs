/*
 * Defines the shared base for chart axes. It holds the axis geometry and tick settings, derives
 * major and minor tick counts and spacing from the label strings, and writes the axis line with
 * its ticks into a morph shape. Subclasses supply the end point and tick positions. WriteTag
 * builds the line tag, WriteTicks appends the tick records made by CreateTickRecord, and the tag
 * is then placed at the axis depth. The owned CLabels component draws the label strings at depths
 * below the axis, and Initialize sets up those depths.
 */
using System;
using System.Collections;
using System.Drawing;
using Dalrivex.Charting.Components.Interop;

namespace Dalrivex.Charting.Components
{
	internal abstract class CAxis : CComponent
	{
		protected AxisProperties m_pProps;
		protected CLabels m_pLabels = new CLabels();
		protected AxisLabelType m_nAxisLabelType = AxisLabelType.LabelsOnTicks;
		protected Point m_pntBegin;
		/// <summary>
		/// Axis length along its own direction; the span from the first to the last major tick is
		/// this minus twice m_nEdgeTicksMargin.
		/// </summary>
		protected uint m_nLength;
		protected uint m_nEdgeTicksMargin;
		/// <summary>
		/// Number of minor ticks drawn in each gap between two neighbouring major ticks.
		/// </summary>
		protected uint m_nMinorTicksCount;
		protected CAxis(CComponent parent, AxisProperties props) : base(parent)
		{
			m_pProps = props;
			m_pLabels = new CLabels(this, props.Labels);
		}

		/// <summary>
		/// Returns a two-slot array holding a style-change record that moves the pen to the tick
		/// start, followed by a straight edge of the tick length. A vertical axis gets horizontal
		/// ticks (dx = length) and a horizontal axis gets vertical ones (dy = length). The caller
		/// takes both the array and its records.
		/// </summary>
		protected unsafe FShapeRec **CreateTickRecord (bool isVertical, Point point, TickProperties props)
		{
			int tickX=0, tickY=0;
			
			int lengthInTwips = props.LengthInTwips;

			// Outside starts a full length before the axis point, Inside starts on it, and Cross
			// centres the tick on it; for a length of 80 at X=1000, Outside spans 920..1000 and
			// Cross spans 960..1040.
			switch (props.Type)
			{
				case TickType.Outside:
					tickX = point.X - lengthInTwips;
					tickY = point.Y;
					break;
				case TickType.Inside:
					tickX = point.X;
					tickY = point.Y - lengthInTwips;
					break;
				case TickType.Cross:
					tickX = point.X - lengthInTwips / 2;
					tickY = point.Y - lengthInTwips / 2;
					break;
			}
			
			FShapeRec **edgeRecords = (FShapeRec **) Module.allocate_buffer ((uint)(sizeof(FShapeRec *) * 2));
			if (isVertical)
			{
				// The raw block is deleted only if init throws, because the flag is set only after
				// init completes; on success the record is stored in the array.
				void *styleChangeRecordPtr = Module.@new (64);
				FShapeRecChange *styleChangeRecord = null;
				bool styleChangeCreated = false;
				try
				{
					if (styleChangeRecordPtr != null)
						styleChangeRecord = Module.FShapeRecChange_init ((FShapeRecChange *)styleChangeRecordPtr, 0, 0, 0, 0, 1, tickX, point.Y, 0, 0, 0, null, null);
					styleChangeCreated = true;
				}
				finally 
				{
					if (!styleChangeCreated)
						Module.delete (styleChangeRecordPtr);
				}
				*edgeRecords = (FShapeRec *)styleChangeRecord;

				void *lineRecordPtr = Module.@new (36);
				FShapeRecEdgeStraight *lineRecord = null;
				bool lineCreated = false;
				try
				{
					if (lineRecordPtr != null)
						lineRecord = Module.FShapeRecEdgeStraight_init ((FShapeRecEdgeStraight *)lineRecordPtr, lengthInTwips, 0);
					lineCreated = true;
				}
				finally 
				{
					if (!lineCreated)
						Module.delete (lineRecordPtr);
				}
				*(edgeRecords + 1) = (FShapeRec *)lineRecord;
			}
			else
			{
				void *styleChangeRecordPtr = Module.@new (64);
				FShapeRecChange *styleChangeRecord = null;
				bool styleChangeCreated = false;
				try
				{
					if (styleChangeRecordPtr != null)
						styleChangeRecord = Module.FShapeRecChange_init ((FShapeRecChange *)styleChangeRecordPtr, 0, 0, 0, 0, 1, point.X, tickY, 0, 0, 0, null, null);
					styleChangeCreated = true;
				}
				finally 
				{
					if (!styleChangeCreated)
						Module.delete (styleChangeRecordPtr);
				}
				*edgeRecords = (FShapeRec *)styleChangeRecord;

				void *lineRecordPtr = Module.@new (36);
				FShapeRecEdgeStraight *lineRecord = null;
				bool lineCreated = false;
				try
				{
					if (lineRecordPtr != null)
						lineRecord = Module.FShapeRecEdgeStraight_init ((FShapeRecEdgeStraight *)lineRecordPtr, 0, lengthInTwips);
					lineCreated = true;
				}
				finally 
				{
					if (!lineCreated)
						Module.delete (lineRecordPtr);
				}
				*(edgeRecords + 1) = (FShapeRec *)lineRecord;
			}
			return edgeRecords;
		}

		/// <summary>
		/// Passes both the from-to segment and the full BeginPoint-EndPoint span to
		/// MorphShapeCreateLineTag, appends the ticks to the resulting shape, and places it at
		/// m_nDepth.
		/// </summary>
		protected unsafe void WriteTag(bool isVertical, bool isAppearing, Point from, Point to)
		{
			FDTDefineMorphShape* pMorph = MorphShapeCreateLineTag(isAppearing, from, to, BeginPoint, EndPoint, m_pProps);
			WriteTicks(isVertical, pMorph);
			Module.PlaceObject(m_pSWFBuilder, (FDT*)pMorph, (int)m_nDepth, 0, 255);
		}


		/// <summary>
		/// Ticks fade in rather than move: both line styles go from alpha 0 to 255 in the axis
		/// colour, and each tick gets identical start and end records. The style arrays are
		/// finished before any shape record is added, and that order is required.
		/// </summary>
		protected unsafe void WriteTicks(bool isVertical, FDTDefineMorphShape *pDefineShape)
		{
			int minorStroke, majorStroke;

			Color begColor = Color.FromArgb (0, Properties.Color);
			Color endColor = Color.FromArgb (255, Properties.Color);


			majorStroke = (int)Module.FDTDefineMorphShape_addLineStyle(pDefineShape, 
				(uint)Properties.MajorTicks.WidthInTwips, Module.CreateFColorWithAlpha(begColor), 
				(uint)Properties.MajorTicks.WidthInTwips, Module.CreateFColorWithAlpha(endColor));
			minorStroke = (int)Module.FDTDefineMorphShape_addLineStyle(pDefineShape, 
				(uint)Properties.MinorTicks.WidthInTwips, Module.CreateFColorWithAlpha(begColor), 
				(uint)Properties.MinorTicks.WidthInTwips, Module.CreateFColorWithAlpha(endColor));

			Module.FDTDefineMorphShape_finishStyleArrays(pDefineShape);

			// Major ticks start at Tick(0) and step by MajorUnitLength. The position is kept as a
			// double so rounding doesn't accumulate: a unit of 66.67 gives 0, 66, 133, 200 rather
			// than 0, 66, 132, 198.
			if (Properties.MajorTicks.Enabled && Properties.MajorTicks.LengthInTwips >0)
			{
				// The style change selects the major line style for every tick record that follows
				// it.
				void *strokeStylePtr = Module.@new(64);
				FShapeRecChange *strokeStyle = null;
				bool strokeStyleCreated = false;
				try
				{
					if (strokeStylePtr != null)
						strokeStyle = Module.FShapeRecChange_init((FShapeRecChange *)strokeStylePtr, 0, 1, 0, 0, 0, 0, 0, 0, 0, 
							(uint)majorStroke, null, null);
					strokeStyleCreated = true;
				}
				finally
				{
					if (!strokeStyleCreated)
						Module.delete(strokeStylePtr);
				}
				Module.FDTDefineMorphShape_addShapeRec(pDefineShape, (FShapeRec *)strokeStyle);

				int i, majorTicksCount = (int)MajorTicksCount;
				Point ticksPoint = Tick(0);
				double pixelPosition;

				if (isVertical)
					pixelPosition = ticksPoint.Y;
				else
					pixelPosition = ticksPoint.X;

				if (majorTicksCount>0)
					for (i = majorTicksCount-1; i >=0 ; i--)
					{
						FShapeRec ** begRecord = CreateTickRecord (isVertical, ticksPoint,Properties.MajorTicks);
						Module.FDTDefineMorphShape_addShapeRec(pDefineShape, *begRecord);
						Module.FDTDefineMorphShape_addShapeRec(pDefineShape, *(begRecord+1));
						// Both records have already been handed to the shape, so only the two-slot
						// array is released here.
						Module.delete((void *)begRecord);

						FShapeRec ** endRecord = CreateTickRecord (isVertical, ticksPoint,Properties.MajorTicks);
						Module.FDTDefineMorphShape_addEndShapeRec(pDefineShape, *endRecord);
						Module.FDTDefineMorphShape_addEndShapeRec(pDefineShape, *(endRecord+1));
						Module.delete((void *)endRecord);

						if (isVertical)
						{
							pixelPosition = MajorUnitLength+pixelPosition;
							ticksPoint.Y = (int)pixelPosition;
						}
						else
						{
							pixelPosition = MajorUnitLength+pixelPosition;
							ticksPoint.X = (int)pixelPosition;
						}
					}
			}
			// Minor ticks start at Tick(1), which is the first position after the first major
			// tick.
			if (Properties.MinorTicks.Enabled && Properties.MinorTicks.LengthInTwips > 0)
			{
				void *strokeStylePtr = Module.@new(64);
				FShapeRecChange *strokeStyle = null;
				bool strokeStyleCreated = false;
				try
				{
					if (strokeStylePtr != null)
						strokeStyle = Module.FShapeRecChange_init((FShapeRecChange *)strokeStylePtr, 0, 1, 0, 0, 0, 0, 0, 0, 0, 
							(uint)minorStroke, null, null);
					strokeStyleCreated = true;
				}
				finally
				{
					if (!strokeStyleCreated)
						Module.delete(strokeStylePtr);
				}
				Module.FDTDefineMorphShape_addShapeRec(pDefineShape, (FShapeRec *)strokeStyle);

				int j, minorTicksCount = (int)(TicksCount-MajorTicksCount);
				Point ticksPoint = Tick(1);
				double pixelPosition;

				if (isVertical)
					pixelPosition = ticksPoint.Y;
				else
					pixelPosition = ticksPoint.X;

				// Minor positions are walked in groups of m_nMinorTicksCount, and after each group
				// one extra MinorUnitLength is added to step over the major tick. With 3 minors
				// and a unit of 50 from a major at 0, the minors land at 50, 100, 150 and the next
				// group starts at 250.
				if (minorTicksCount>0)
				{
					int cur = 0;
					while (cur < minorTicksCount)
					{
						for(j = 0; j < m_nMinorTicksCount; j ++)
						{
							FShapeRec ** begRecord = CreateTickRecord (isVertical, ticksPoint,
								Properties.MinorTicks);
							Module.FDTDefineMorphShape_addShapeRec(pDefineShape, *begRecord);
							Module.FDTDefineMorphShape_addShapeRec(pDefineShape, *(begRecord+1));
							Module.delete((void *)begRecord);

							FShapeRec ** endRecord = CreateTickRecord (isVertical, ticksPoint,
								Properties.MinorTicks);
							Module.FDTDefineMorphShape_addEndShapeRec(pDefineShape, *endRecord);
							Module.FDTDefineMorphShape_addEndShapeRec(pDefineShape, *(endRecord+1));
							Module.delete((void *)endRecord);

							cur++;
							
							if (isVertical)
							{
								pixelPosition = MinorUnitLength+pixelPosition;
								ticksPoint.Y = (int)pixelPosition;
							}
							else
							{
								pixelPosition = MinorUnitLength+pixelPosition;
								ticksPoint.X = (int)pixelPosition;
							}
						}
						if (isVertical)
						{
							pixelPosition = MinorUnitLength+pixelPosition;
							ticksPoint.Y = (int)pixelPosition;
						}
						else
						{
							pixelPosition = MinorUnitLength+pixelPosition;
							ticksPoint.X = (int)pixelPosition;
						}
					}
				}
			}
		}
		#region Public properties
		public AxisProperties Properties
		{
			get { return m_pProps;}
		}
		public ArrayList LabelsStrings 
		{
			get { return m_pLabels.Strings; }
			set { m_pLabels.Strings = value; }
		}
		public AxisLabelType LabelsPosition 
		{
			get { return m_nAxisLabelType; }
			set { m_nAxisLabelType = value; }
		}
		public uint Length 
		{
			get { return m_nLength; }
			set { m_nLength = value; }
		}
		public Point BeginPoint 
		{
			get { return m_pntBegin; }
			set { m_pntBegin = value; }
		}
		public uint EdgeTicksMargin 
		{
			get { return m_nEdgeTicksMargin;}
			set {m_nEdgeTicksMargin = value;}
		}
		/// <summary>
		/// With no labels there are no ticks. Labels on ticks map one to one; labels between ticks
		/// need one extra tick, so 4 labels give 5 major ticks.
		/// </summary>
		public uint MajorTicksCount
		{
			get 
			{
				if (m_pLabels.Strings.Count == 0)
					return 0;
				if (m_nAxisLabelType == AxisLabelType.LabelsOnTicks)
					return (uint)m_pLabels.Strings.Count;
				return (uint)(m_pLabels.Strings.Count + 1);
			}
		}
		/// <summary>
		/// The major ticks plus the minor ticks in each gap between majors: 5 majors with 3 minors
		/// give 4*3+5 = 17.
		/// </summary>
		public uint TicksCount
		{
			get 
			{
				return (MajorTicksCount-1)*m_nMinorTicksCount+MajorTicksCount;
				}
		}
		public uint MinorTicksCount 
		{
			get {return m_nMinorTicksCount;}
			set { m_nMinorTicksCount = value;}
		}
		/// <summary>
		/// Spacing between major ticks over the length less both edge margins: a length of 1000, a
		/// margin of 100 and 5 majors give 800/4 = 200. A single major tick gets the whole inner
		/// span.
		/// </summary>
		public double MajorUnitLength
		{
			get 
			{
				uint majorTicksCount = MajorTicksCount;
				switch (majorTicksCount)
				{
					case 0:
						return 0;
					case 1:
						return m_nLength - m_nEdgeTicksMargin*2;
					default:
						return (double)(m_nLength - m_nEdgeTicksMargin*2)/(majorTicksCount-1);
				}
			}
		}
		/// <summary>
		/// Each major gap is split into minors+1 parts, so 200 with 3 minors gives 50. With no
		/// minors the value equals the major spacing, so Tick(i) then matches MajorTick(i).
		/// </summary>
		public double MinorUnitLength
		{
			get
			{
				if (m_nMinorTicksCount==0)
					return MajorUnitLength;
				else
					return MajorUnitLength /(m_nMinorTicksCount+1);
			}
		}
		#endregion
		#region Overriden methods
		/// <summary>
		/// Labels take the axis frame rate and the depth one below the axis, and their own depths
		/// count down from there.
		/// </summary>
		public override void Initialize()
		{
			InitAnimation(m_pProps.Animation, m_pProps.Animation.Type != AxisAnimation.NoAnimation);
			m_pLabels.FrameRate = m_nFrameRate;
			m_pLabels.Depth = m_nDepth-1;
		}
		public abstract override Rectangle ComponentRectangle();
		public abstract Point EndPoint 
		{
			get;
		}
		public abstract Point MajorTick(uint index);
		public abstract Point Tick(uint index);
		public override void WriteSWFFrame(uint frameNumber)
		{
			base.WriteSWFFrame(frameNumber);
		}

		/// <summary>
		/// One layer for the axis shape plus the layers used by the labels.
		/// </summary>
		public override uint DepthLayers()
		{
			return m_pLabels.DepthLayers()+1;
		}
		public override Size ComponentSize()
		{
			Rectangle r = ComponentRectangle();
			return r.Size;
		}
		#endregion
	}
}
