/*
 * Writes a FlashChart's settings to a text writer as a nested element tree and reads such a tree
 * back into an existing chart. Save methods walk the chart from the root down through background,
 * border, margins, heading, legend and view, writing plain values as attributes and sub-objects as
 * child elements. Load methods mirror them step for step, so both sides must keep the same element
 * order. SerializeViewState brackets a save with Initialize and Close on the serializer the
 * constructor creates. Loading assigns into the chart's existing sub-objects, except view items,
 * which are rebuilt.
 */
using System;
using System.IO;
using Dalrivex.Charting.Serializers;

namespace Dalrivex.Charting
{
	internal partial class ChartSerializer
	{
		/// <summary>
		/// Keeps the chart and one serializer for the life of this object; every save reuses that
		/// serializer, calling Initialize with the new writer each time.
		/// </summary>
		public ChartSerializer(FlashChart chart)
		{
			m_pChart = chart;
			m_pSerializer = new XmlSerializer();
		}

		/// <summary>
		/// Initialize must come before SaveFlashChart and Close after it, since every Save method
		/// writes through m_pSerializer; the result is a single FlashChart element.
		/// </summary>
		public void SerializeViewState(TextWriter writer, string schemaName)
		{
			m_pSerializer.Initialize(writer);
			SaveFlashChart(m_pChart, schemaName);
			m_pSerializer.Close();
		}

		/// <summary>
		/// Hands the reader to Deserialize unchanged; unlike saving, there is no Initialize or
		/// Close step here.
		/// </summary>
		public void DeserializeViewState(TextReader reader)
		{
			Deserialize(reader);
		}

		#region Saving

		/// <summary>
		/// Chart-level attributes come first, then the child elements in a fixed order that
		/// LoadFlashChart reads back in the same sequence.
		/// </summary>
		private void SaveFlashChart(FlashChart chart, string schemaName)
		{
			m_pSerializer.WriteStartElement("FlashChart");
			// A null schema name writes nothing, so the element then has no SchemaName attribute
			// at all.
			if (schemaName != null)
				m_pSerializer.WriteAttribute("SchemaName", schemaName);
			m_pSerializer.WriteAttribute("Type", chart.Type);
			m_pSerializer.WriteAttribute("FrameRate", chart.FrameRate, false);
			m_pSerializer.WriteAttribute("Quality", chart.Quality);
			m_pSerializer.WriteAttribute("Play", chart.Play);
			m_pSerializer.WriteAttribute("Loop", chart.Loop);
			m_pSerializer.WriteAttribute("Menu", chart.Menu);
			// Background and Border reuse the generic area and line writers, with the element name
			// passed in.
			SaveArea("Background", chart.Background);
			SaveLine("Border", chart.Border);
			SaveMargins(chart.Margins);
			SaveHeading(chart.Heading);
			SaveLegend(chart.Legend);
			SaveView(chart.View);
			m_pSerializer.WriteEndElement();
		}

		private void SaveMargins(MarginSettings margins)
		{
			m_pSerializer.WriteStartElement("Margins");
			m_pSerializer.WriteAttribute("Top", margins.Top, false);
			m_pSerializer.WriteAttribute("Right", margins.Right, false);
			m_pSerializer.WriteAttribute("Bottom", margins.Bottom, false);
			m_pSerializer.WriteAttribute("Left", margins.Left, false);
			m_pSerializer.WriteAttribute("HeadingView", margins.HeadingView, false);
			m_pSerializer.WriteAttribute("LegendView", margins.LegendView, false);
			m_pSerializer.WriteEndElement();
		}

		private void SaveHeading(HeadingProperties heading)
		{
			m_pSerializer.WriteStartElement("Heading");
			m_pSerializer.WriteAttribute("Enabled", heading.Enabled);
			m_pSerializer.WriteAttribute("Text", heading.Text);
			SaveAnimation(heading.Animation);
			SaveFont(heading.Font);
			m_pSerializer.WriteEndElement();
		}

		private void SaveLegend(LegendProperties legend)
		{
			m_pSerializer.WriteStartElement("Legend");
			m_pSerializer.WriteAttribute("Enabled", legend.Enabled);
			m_pSerializer.WriteAttribute("Placement", legend.Placement);
			SaveLine("Border", legend.Border);
			SaveFont(legend.Font);
			SaveArea("Background", legend.Background);
			m_pSerializer.WriteEndElement();
		}

		/// <summary>
		/// View attributes come first, then animation, two axes, two grids and labels, then a
		/// ViewItems wrapper with one ViewItem per entry of view.ViewItems, in list order. Each
		/// ViewItem carries its line attributes on itself and its fill as a nested Area element.
		/// </summary>
		private void SaveView(ViewProperties view)
		{
			m_pSerializer.WriteStartElement("View");
			m_pSerializer.WriteAttribute("Enabled", view.Enabled);
			m_pSerializer.WriteAttribute("NumAxisMajorUnits", view.NumAxisMajorUnits);
			m_pSerializer.WriteAttribute("NumAxisMinorUnits", view.NumAxisMinorUnits, false);
			m_pSerializer.WriteAttribute("DecimalFormat", view.DecimalFormat);
			SaveAnimation(view.Animation);
			SaveAxis("VerticalAxis", view.VerticalAxis);
			SaveAxis("HorizontalAxis", view.HorizontalAxis);
			SaveGrid("VerticalGrid", view.VerticalGrid);
			SaveGrid("HorizontalGrid", view.HorizontalGrid);
			SaveLabels(view.Labels);
			m_pSerializer.WriteStartElement("ViewItems");
			foreach (ViewItemProperties item in view.ViewItems)
			{
				m_pSerializer.WriteStartElement("ViewItem");
				SaveLineAttributes(item);
				SaveArea("Area", item.Area);
				m_pSerializer.WriteEndElement();
			}
			m_pSerializer.WriteEndElement();
			// The first end closes ViewItems and this one closes View.
			m_pSerializer.WriteEndElement();
		}

		/// <summary>
		/// Both axes use this writer: the axis line attributes sit on the axis element itself,
		/// followed by the labels margin and the nested animation, tick and labels elements.
		/// </summary>
		private void SaveAxis(string name, AxisProperties axis)
		{
			m_pSerializer.WriteStartElement(name);
			SaveLineAttributes(axis);
			m_pSerializer.WriteAttribute("LabelsMargin", axis.LabelsMargin, false);
			SaveAnimation(axis.Animation);
			SaveTicks("MajorTicks", axis.MajorTicks);
			SaveTicks("MinorTicks", axis.MinorTicks);
			SaveLabels(axis.Labels);
			m_pSerializer.WriteEndElement();
		}

		private void SaveTicks(string name, TickProperties ticks)
		{
			m_pSerializer.WriteStartElement(name);
			m_pSerializer.WriteAttribute("Enabled", ticks.Enabled);
			m_pSerializer.WriteAttribute("Type", ticks.Type);
			m_pSerializer.WriteAttribute("Length", ticks.Length, false);
			m_pSerializer.WriteAttribute("Width", ticks.Width, false);
			m_pSerializer.WriteEndElement();
		}

		private void SaveGrid(string name, GridProperties grid)
		{
			m_pSerializer.WriteStartElement(name);
			SaveLineAttributes(grid);
			m_pSerializer.WriteAttribute("Type", grid.Type);
			SaveArea("EvenStripes", grid.EvenStripes);
			SaveArea("OddStripes", grid.OddStripes);
			m_pSerializer.WriteEndElement();
		}

		private void SaveLabels(LabelProperties labels)
		{
			m_pSerializer.WriteStartElement("Labels");
			m_pSerializer.WriteAttribute("Enabled", labels.Enabled);
			m_pSerializer.WriteAttribute("RotationMode", labels.RotationMode);
			m_pSerializer.WriteAttribute("RotationAngle", labels.RotationAngle, false);
			m_pSerializer.WriteAttribute("Prefix", labels.Prefix);
			m_pSerializer.WriteAttribute("Suffix", labels.Suffix);
			SaveAnimation(labels.Animation);
			SaveFont(labels.Font);
			m_pSerializer.WriteEndElement();
		}

		/// <summary>
		/// Only the Type attribute depends on the subclass. An AnimationSettings that is neither
		/// ViewAnimationSettings nor AxisAnimationSettings is cast to LabelsAnimationSettings, and
		/// any other subclass makes that cast throw InvalidCastException.
		/// </summary>
		private void SaveAnimation(AnimationSettings animation)
		{
			m_pSerializer.WriteStartElement("Animation");
			if (animation is ViewAnimationSettings)
				m_pSerializer.WriteAttribute("Type", ((ViewAnimationSettings)animation).Type);
			else if (animation is AxisAnimationSettings)
				m_pSerializer.WriteAttribute("Type", ((AxisAnimationSettings)animation).Type);
			else
				m_pSerializer.WriteAttribute("Type", ((LabelsAnimationSettings)animation).Type);
			// Start and End are common to every animation kind and follow the Type attribute.
			m_pSerializer.WriteAttribute("Start", animation.Start);
			m_pSerializer.WriteAttribute("End", animation.End);
			m_pSerializer.WriteEndElement();
		}

		private void SaveFont(FontSettings font)
		{
			m_pSerializer.WriteStartElement("Font");
			m_pSerializer.WriteAttribute("Name", font.Name);
			m_pSerializer.WriteAttribute("Height", font.Height, false);
			m_pSerializer.WriteAttribute("Bold", font.Bold);
			m_pSerializer.WriteAttribute("Italic", font.Italic);
			m_pSerializer.WriteAttribute("Color", font.Color);
			m_pSerializer.WriteEndElement();
		}

		/// <summary>
		/// Enabled is written only for AreaProperties, so a plain AreaSettings gives an element
		/// without it; LoadArea makes the same type test to stay in step.
		/// </summary>
		private void SaveArea(string name, AreaSettings area)
		{
			m_pSerializer.WriteStartElement(name);
			if (area is AreaProperties)
				m_pSerializer.WriteAttribute("Enabled", ((AreaProperties)area).Enabled);
			m_pSerializer.WriteAttribute("FillStyle", area.FillStyle);
			m_pSerializer.WriteAttribute("Color", area.Color);
			m_pSerializer.WriteAttribute("SecondaryColor", area.SecondaryColor);
			m_pSerializer.WriteEndElement();
		}

		private void SaveLine(string name, LineProperties line)
		{
			m_pSerializer.WriteStartElement(name);
			SaveLineAttributes(line);
			m_pSerializer.WriteEndElement();
		}

		/// <summary>
		/// Writes attributes only, no element, so they land on the caller's open element. This lets
		/// axes, grids and view items carry line settings on their own element.
		/// </summary>
		private void SaveLineAttributes(LineProperties line)
		{
			m_pSerializer.WriteAttribute("Enabled", line.Enabled);
			m_pSerializer.WriteAttribute("Color", line.Color);
			m_pSerializer.WriteAttribute("Width", line.Width, false);
		}

		#endregion

		#region Loading

		/// <summary>
		/// Enum-valued attributes are read as text and turned into values by the serializer's
		/// ConvertTo methods; int, double, bool and colour attributes use the typed Read methods.
		/// </summary>
		private void LoadFlashChart(FlashChart chart)
		{
			m_pSerializer.ReadStartElement("FlashChart");
			// Stored in the chart's field directly rather than through a property, and read even
			// though a save with a null schema name leaves the attribute out.
			chart.m_pSchemaName = m_pSerializer.ReadAttribute("SchemaName");
			chart.Type = m_pSerializer.ConvertToChartType(m_pSerializer.ReadAttribute("Type"));
			chart.FrameRate = m_pSerializer.ReadIntAttribute("FrameRate");
			chart.Quality = m_pSerializer.ConvertToFlashQuality(m_pSerializer.ReadAttribute("Quality"));
			chart.Play = m_pSerializer.ReadBoolAttribute("Play");
			chart.Loop = m_pSerializer.ReadBoolAttribute("Loop");
			chart.Menu = m_pSerializer.ReadBoolAttribute("Menu");
			// Sub-objects are not replaced: their existing instances receive the loaded values.
			LoadArea("Background", chart.Background);
			LoadLine("Border", chart.Border);
			LoadMargins(chart.Margins);
			LoadHeading(chart.Heading);
			LoadLegend(chart.Legend);
			LoadView(chart.View);
			m_pSerializer.ReadEndElement();
		}

		private void LoadMargins(MarginSettings margins)
		{
			m_pSerializer.ReadStartElement("Margins");
			margins.Top = m_pSerializer.ReadIntAttribute("Top");
			margins.Right = m_pSerializer.ReadIntAttribute("Right");
			margins.Bottom = m_pSerializer.ReadIntAttribute("Bottom");
			margins.Left = m_pSerializer.ReadIntAttribute("Left");
			margins.HeadingView = m_pSerializer.ReadIntAttribute("HeadingView");
			margins.LegendView = m_pSerializer.ReadIntAttribute("LegendView");
			m_pSerializer.ReadEndElement();
		}

		private void LoadHeading(HeadingProperties heading)
		{
			m_pSerializer.ReadStartElement("Heading");
			heading.Enabled = m_pSerializer.ReadBoolAttribute("Enabled");
			heading.Text = m_pSerializer.ReadAttribute("Text");
			LoadAnimation(heading.Animation);
			LoadFont(heading.Font);
			m_pSerializer.ReadEndElement();
		}

		private void LoadLegend(LegendProperties legend)
		{
			m_pSerializer.ReadStartElement("Legend");
			legend.Enabled = m_pSerializer.ReadBoolAttribute("Enabled");
			legend.Placement = m_pSerializer.ConvertToLegendPlacement(m_pSerializer.ReadAttribute("Placement"));
			LoadLine("Border", legend.Border);
			LoadFont(legend.Font);
			LoadArea("Background", legend.Background);
			m_pSerializer.ReadEndElement();
		}

		private void LoadView(ViewProperties view)
		{
			m_pSerializer.ReadStartElement("View");
			view.Enabled = m_pSerializer.ReadBoolAttribute("Enabled");
			view.NumAxisMajorUnits = m_pSerializer.ReadDoubleAttribute("NumAxisMajorUnits");
			view.NumAxisMinorUnits = m_pSerializer.ReadIntAttribute("NumAxisMinorUnits");
			view.DecimalFormat = m_pSerializer.ReadAttribute("DecimalFormat");
			LoadAnimation(view.Animation);
			LoadAxis("VerticalAxis", view.VerticalAxis);
			LoadAxis("HorizontalAxis", view.HorizontalAxis);
			LoadGrid("VerticalGrid", view.VerticalGrid);
			LoadGrid("HorizontalGrid", view.HorizontalGrid);
			LoadLabels(view.Labels);
			// Unlike the other sub-objects, view items are rebuilt. The existing list is emptied
			// and then filled with a new ViewItemProperties for each ViewItem element.
			m_pSerializer.ReadStartElement("ViewItems");
			view.ViewItems.Clear();
			// Reads ViewItem elements until the next element is not one, so an empty ViewItems
			// element leaves the list empty. For example, three ViewItem children give three
			// items, added in document order, which is the order SaveView wrote them.
			while (m_pSerializer.IsStartElement("ViewItem"))
			{
				ViewItemProperties item = new ViewItemProperties();
				m_pSerializer.ReadStartElement("ViewItem");
				LoadLineAttributes(item);
				LoadArea("Area", item.Area);
				m_pSerializer.ReadEndElement();
				view.ViewItems.Add(item);
			}
			m_pSerializer.ReadEndElement();
			// The first end closes ViewItems and this one closes View, mirroring SaveView.
			m_pSerializer.ReadEndElement();
		}

		private void LoadAxis(string name, AxisProperties axis)
		{
			m_pSerializer.ReadStartElement(name);
			LoadLineAttributes(axis);
			axis.LabelsMargin = m_pSerializer.ReadIntAttribute("LabelsMargin");
			LoadAnimation(axis.Animation);
			LoadTicks("MajorTicks", axis.MajorTicks);
			LoadTicks("MinorTicks", axis.MinorTicks);
			LoadLabels(axis.Labels);
			m_pSerializer.ReadEndElement();
		}

		private void LoadTicks(string name, TickProperties ticks)
		{
			m_pSerializer.ReadStartElement(name);
			ticks.Enabled = m_pSerializer.ReadBoolAttribute("Enabled");
			ticks.Type = m_pSerializer.ConvertToTickType(m_pSerializer.ReadAttribute("Type"));
			ticks.Length = m_pSerializer.ReadIntAttribute("Length");
			ticks.Width = m_pSerializer.ReadIntAttribute("Width");
			m_pSerializer.ReadEndElement();
		}

		private void LoadGrid(string name, GridProperties grid)
		{
			m_pSerializer.ReadStartElement(name);
			LoadLineAttributes(grid);
			grid.Type = m_pSerializer.ConvertToGridLineType(m_pSerializer.ReadAttribute("Type"));
			LoadArea("EvenStripes", grid.EvenStripes);
			LoadArea("OddStripes", grid.OddStripes);
			m_pSerializer.ReadEndElement();
		}

		private void LoadLabels(LabelProperties labels)
		{
			m_pSerializer.ReadStartElement("Labels");
			labels.Enabled = m_pSerializer.ReadBoolAttribute("Enabled");
			labels.RotationMode = m_pSerializer.ConvertToLabelsRotationMode(m_pSerializer.ReadAttribute("RotationMode"));
			labels.RotationAngle = m_pSerializer.ReadIntAttribute("RotationAngle");
			labels.Prefix = m_pSerializer.ReadAttribute("Prefix");
			labels.Suffix = m_pSerializer.ReadAttribute("Suffix");
			LoadAnimation(labels.Animation);
			LoadFont(labels.Font);
			m_pSerializer.ReadEndElement();
		}

		/// <summary>
		/// Type is read once as text before the subclass is known, then converted with the
		/// converter for that subclass. The three-way test matches SaveAnimation, so another
		/// subclass fails the final cast here too.
		/// </summary>
		private void LoadAnimation(AnimationSettings animation)
		{
			m_pSerializer.ReadStartElement("Animation");
			string type = m_pSerializer.ReadAttribute("Type");
			if (animation is ViewAnimationSettings)
				((ViewAnimationSettings)animation).Type = m_pSerializer.ConvertToViewAnimation(type);
			else if (animation is AxisAnimationSettings)
				((AxisAnimationSettings)animation).Type = m_pSerializer.ConvertToAxisAnimation(type);
			else
				((LabelsAnimationSettings)animation).Type = m_pSerializer.ConvertToLabelsAnimation(type);
			animation.Start = m_pSerializer.ReadDoubleAttribute("Start");
			animation.End = m_pSerializer.ReadDoubleAttribute("End");
			m_pSerializer.ReadEndElement();
		}

		private void LoadFont(FontSettings font)
		{
			m_pSerializer.ReadStartElement("Font");
			font.Name = m_pSerializer.ReadAttribute("Name");
			font.Height = m_pSerializer.ReadIntAttribute("Height");
			font.Bold = m_pSerializer.ReadBoolAttribute("Bold");
			font.Italic = m_pSerializer.ReadBoolAttribute("Italic");
			font.Color = m_pSerializer.ReadColorAttribute("Color");
			m_pSerializer.ReadEndElement();
		}

		/// <summary>
		/// Enabled is read only for AreaProperties, mirroring SaveArea; FillStyle goes through
		/// ConvertToFillType and both colours through ReadColorAttribute.
		/// </summary>
		private void LoadArea(string name, AreaSettings area)
		{
			m_pSerializer.ReadStartElement(name);
			if (area is AreaProperties)
				((AreaProperties)area).Enabled = m_pSerializer.ReadBoolAttribute("Enabled");
			area.FillStyle = m_pSerializer.ConvertToFillType(m_pSerializer.ReadAttribute("FillStyle"));
			area.Color = m_pSerializer.ReadColorAttribute("Color");
			area.SecondaryColor = m_pSerializer.ReadColorAttribute("SecondaryColor");
			m_pSerializer.ReadEndElement();
		}

		private void LoadLine(string name, LineProperties line)
		{
			m_pSerializer.ReadStartElement(name);
			LoadLineAttributes(line);
			m_pSerializer.ReadEndElement();
		}

		/// <summary>
		/// Reads the three line attributes from the element the caller has just opened, without
		/// opening or closing one, matching where SaveLineAttributes wrote them.
		/// </summary>
		private void LoadLineAttributes(LineProperties line)
		{
			line.Enabled = m_pSerializer.ReadBoolAttribute("Enabled");
			line.Color = m_pSerializer.ReadColorAttribute("Color");
			line.Width = m_pSerializer.ReadIntAttribute("Width");
		}

		#endregion
	}
}
