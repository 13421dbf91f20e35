/*
 * Web Forms control that renders a Flash movie as an object element with a nested embed element,
 * built from its movie URL, quality, play, loop, menu, scale and background color properties.
 * Render turns the scale into lower-case text and the color into a #RRGGBB string, leaving the
 * color out when it is empty, and hands everything to EmbeddingHtml. EmbeddingHtml writes each
 * option twice, once as a param element read by the object and once as an attribute on the embed,
 * and puts the same size, id and encoded URL on both.
 */
#undef _DEBUG

using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Dalrivex.Charting
{
	[ToolboxData("<{0}:FlashPlayer runat=server> </{0}:FlashPlayer>")]
	[ToolboxBitmap(typeof(Data),"Data.bmp")]
	[DefaultProperty("ID")]
	public class FlashPlayer : WebControl
	{
		private string m_pMovieUrl;
		private FlashQuality m_nQuality;
		private FlashScale m_nScale;
		private Color m_BGColor;
		private bool m_bLoop;
		private bool m_bPlay;
		private bool m_bMenu;

		/// <summary>
		/// Quality, Play, Loop and Menu start as High and true; Scale keeps its enum default, which
		/// is still rendered, and BGColor stays empty, so no bgcolor option is written until one is
		/// set.
		/// </summary>
		public FlashPlayer()
		{
			m_nQuality = FlashQuality.High;
			m_bPlay = true;
			m_bLoop = true;
			m_bMenu = true;
		}

		[
			Description("Location (URL) of the movie to be loaded."),
			Browsable(true),
		 	Category("Flash")
		]
		public string MovieUrl
		{
			get 
			{
				return m_pMovieUrl; 
			}
			set 
			{ 
				m_pMovieUrl = value; 
			}
		}
		
		[
			Description("Playback quality. Low is faster. High is better graphics."),
			Browsable(true),
			Category("Flash")
		]
		public FlashQuality Quality
		{
			get 
			{
				return m_nQuality;
			}
			set 
			{
				m_nQuality = value;
			}
		}

		[
			Description("Begins playing movie immediately after loading."),
			Browsable(true),
			Category("Flash")
		]
		public bool Play
		{
			get 
			{
				return m_bPlay;
			}
			set 
			{
				m_bPlay = value;
			}
		}

		[
			Description("Repeats movie play indefinitely."),
			Browsable(true),
			Category("Flash")
		]
		public bool Loop
		{
			get 
			{
				return m_bLoop;
			}
			set 
			{
				m_bLoop = value;
			}
		}

		[
			Description("True displays full Flash menu. False displays only the About Flash option."),
			Browsable(true),
			Category("Flash")
		]
		public bool Menu
		{
			get 
			{
				return m_bMenu;
			}
			set 
			{
				m_bMenu = value;
			}
		}

		[
			Description("Flash scale option."),
			Browsable(true),
			Category("Flash")
		]
		public FlashScale Scale
		{
			get 
			{
				return m_nScale;
			}
			set 
			{
				m_nScale = value;
			}
		}
		
		[
			Description("Background color of a flash movie."),
			Browsable(true),
			Category("Flash")
		]
		public Color BGColor
		{
			get 
			{
				return m_BGColor;
			}
			set 
			{
				m_BGColor = value;
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			// The color is written from R, G and B only, dropping alpha: R=255, G=0, B=16 gives
			// "#FF0010"; an empty color passes null so the bgcolor option is left out.
			output.Write(EmbeddingHtml(ClientID, m_pMovieUrl, Width, Height, m_nQuality, m_bPlay, m_bLoop, m_bMenu,
				m_nScale.ToString().ToLower(), m_BGColor.IsEmpty ? null : string.Format("#{0:X2}{1:X2}{2:X2}", m_BGColor.R, m_BGColor.G, m_BGColor.B)));
		}

		/// <summary>
		/// The object and embed elements that show a Flash movie; scale and bgColor are left out when null,
		/// width and height when empty.
		/// </summary>
		internal static string EmbeddingHtml(string id, string url, Unit width, Unit height, FlashQuality quality,
			bool play, bool loop, bool menu, string scale, string bgColor)
		{
			string size = Attribute("width", width) + Attribute("height", height);
			// Each row pairs an option name with its text value; only the scale and bgcolor rows
			// can be null, and a null row is skipped in both the param list and the embed
			// attributes.
			string[,] options = new string[,] {{"quality", quality.ToString().ToLower()}, {"play", play ? "true" : "false"},
				{"loop", loop ? "true" : "false"}, {"menu", menu ? "true" : "false"}, {"scale", scale}, {"bgcolor", bgColor}};
			StringBuilder param = new StringBuilder(), embed = new StringBuilder();
			for (int i = 0; i < options.GetLength(0); i++)
			{
				if (options[i, 1] != null)
				{
					param.AppendFormat("<param name=\"{0}\" value=\"{1}\">", options[i, 0], options[i, 1]);
					embed.AppendFormat(" {0}=\"{1}\"", options[i, 0], options[i, 1]);
				}
			}
			url = HttpUtility.HtmlAttributeEncode(url);
			// {0} is the size attributes, {1} the id used as object id and embed name, {2} the
			// encoded URL used by the movie param and the embed src, {3} the param elements and
			// {4} the embed attributes.
			return string.Format("<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" " +
				"codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\"{0} id=\"{1}\">" +
				"<param name=\"movie\" value=\"{2}\">{3}<embed src=\"{2}\"{4}{0} name=\"{1}\" type=\"application/x-shockwave-flash\" " +
				"pluginspage=\"http://www.macromedia.com/go/getflashplayer\"></embed></object>", size, id, url, param, embed);
		}

		private static string Attribute(string name, Unit value)
		{
			if (value.IsEmpty)
				return "";
			// Pixel sizes are written as a bare integer with the fraction cut off, so 120.7px
			// gives "120"; other unit types use Unit.ToString, so 50% stays "50%".
			return string.Format(" {0}=\"{1}\"", name, value.Type == UnitType.Pixel ? ((int)value.Value).ToString() : value.ToString());
		}
	}
}
