// Stand-in for the StartApp ad SDK: init and loadAd are recorded in order and logged; no ad is shown,
// and loadAd before init loads nothing.
using System.Collections.Generic;
using UnityEngine;

namespace StartApp
{
	public class StartAppWrapper
	{
		public static List<string> calls = new List<string> ();

		public static void init ()
		{
			calls.Add ("init");
			Debug.Log ("StartApp: initialised");
		}

		public static void loadAd ()
		{
			calls.Add ("loadAd");
			Debug.Log (calls.Contains ("init") ? "StartApp: ad loaded" : "StartApp: loadAd before init loads nothing");
		}
	}
}
