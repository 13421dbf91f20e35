#undef _DEBUG

using System.ComponentModel;
using System.Drawing;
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
	}
}
