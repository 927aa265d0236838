/*
 * Holds a placement name together with the reward name and amount it grants, all set once in the
 * constructor and read through getters.
 */
using UnityEngine;

namespace Core.Ads
{
	public class AdPlacement
	{
		private string rewardName;
		private int rewardAmount;
		private string placementName;

		public AdPlacement(string placementName, string rewardName, int rewardAmount)
		{
			this.placementName = placementName;
			this.rewardName = rewardName;
			this.rewardAmount = rewardAmount;
		}

		public string getRewardName()
		{
			return rewardName;
		}

		public int getRewardAmount()
		{
			return rewardAmount;
		}

		public string getPlacementName()
		{
			return placementName;
		}

		public override string ToString()
		{
			// Joins the three values with " : ", for example "placement : coins : 50".
			return placementName + " : " + rewardName + " : " + rewardAmount;
		}
	}
}
