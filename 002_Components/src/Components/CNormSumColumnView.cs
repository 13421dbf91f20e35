namespace Dalrivex.Charting.Components
{
	///<summary>
	///Defines an interface of programming for column histogram, which have a state "NormSum".
	///</summary>
	internal class CNormSumColumnView : CSumColumnView
	{
		public CNormSumColumnView(CNonAxisView pOldView) : base(pOldView)
		{
		}

		///<summary>
		///Gets distribution presentation depending on its status.
		///</summary>
		protected override void		InitData()
		{
			// Data preparation is replaced with the normalized-sum form; the inherited drawing is
			// kept.
			InitDataNormSum();
		}
	}
}
