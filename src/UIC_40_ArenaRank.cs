/*
 * On entry, calls the shared bar's title-and-coin setup with a text key, then enters it.
 */
using UnityEngine;

//朗格斯之战，战功排行榜

	public class UIC_40_ArenaRank : UIC {

		public UIC_0_Common UIC_Common; 
		public UIC UIC_Maincity;


		void Start ()
		{
		}
		
		protected override void OnEnter(){
			base.OnEnter ();
			UIC_Common.ShowLongLinCoinWithTitle("04-76-1");
			UIC_Common.Enter();
		}
	}
