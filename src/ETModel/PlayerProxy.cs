/*
 * Provides extension methods on Player that fetch its model, sensor, tracker and timer components
 * through GetComponent, giving short accessors such as player.GetModel().
 */
using UnityEngine;

namespace ETModel
{
	public static class PlayerProxy
	{
		public static PlayerModel GetModel(this Player player)
		{
			return player.GetComponent<PlayerModel> ();
		}

		public static PlayerSensor GetSensor(this Player player)
		{ 
			return player.GetComponent<PlayerSensor> ();
		}

		public static PlayerTracker GetTracker(this Player player)
		{ 
			return player.GetComponent<PlayerTracker> ();
		}

		public static PlayerTimer GetTimer(this Player player)
		{
			return player.GetComponent<PlayerTimer> ();
		}
	}
}
