/*
 * Runs a per-frame countdown. While running, Update subtracts Time.deltaTime from the main
 * player's PlayerModel.Duration, stops itself once the value reaches zero or below, and then
 * invokes OnTimeUp once. Start and Stop only toggle the flag, so Duration must be set elsewhere
 * before Start.
 */
using UnityEngine;
using System;

namespace ETModel
{
	[ObjectSystem]
	public class PlayerTimerAwakeSystem : AwakeSystem<PlayerTimer> {

		public override void Awake(PlayerTimer self) {

			self.Awake ();
		}
	}

	[ObjectSystem]
	public class PlayerTimerDestroySystem : DestroySystem<PlayerTimer> {

		public override void Destroy(PlayerTimer self) {

			self.Destroy ();
		}
	}

	[ObjectSystem]
	public class PlayerTimerUpdateSystem : UpdateSystem<PlayerTimer> {

		public override void Update(PlayerTimer self) {

			self.Update ();
		}
	}

	public class PlayerTimer : Component {
		
		public Action OnTimeUp;

		bool Runable;

		public void Awake()
		{
			
		}

		public void Destroy()
		{

		}


		public void Update()
		{
			if (!Runable) 
			{
				return;
			}

			// The time is read through Main.Get().Self, so it always counts down the main player's
			// model, whichever entity owns this timer.
			float time = Main.Get ().Self.GetModel ().Duration;

			time -= Time.deltaTime;

			Main.Get ().Self.GetModel ().Duration = time;

			// The value is not clamped: a Duration of 0.01 with deltaTime 0.016 ends at -0.006 and
			// fires.
			if (time <= 0) 
			{
				Runable = false;

				if (OnTimeUp != null)
				{
					OnTimeUp ();
				}
			}
		}

		public void Start()
		{
			Runable = true;
		}

		public void Stop ()
		{
			Runable = false;
		}
	}

}
