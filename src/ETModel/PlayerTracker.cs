/*
 * Makes the main camera follow Target each frame while running. It fixes x at 0 and z at -30,
 * places y 1.8 below the target, and clamps y so the camera never sits lower than the level's
 * control line plus an offset that depends on the mode. SetMode selects that offset, and Reset
 * moves the camera to the origin.
 */
using UnityEngine;

namespace ETModel
{
	[ObjectSystem]
	public class PlayerTrackerAwakeSystem : AwakeSystem<PlayerTracker> {

		public override void Awake(PlayerTracker self) {

			self.Awake ();
		}
	}

	[ObjectSystem]
	public class PlayerTrackerDestroySystem : DestroySystem<PlayerTracker> {

		public override void Destroy(PlayerTracker self) {

			self.Destroy ();
		}
	}


	[ObjectSystem]
	public class PlayerTrackerUpdateSystem : UpdateSystem<PlayerTracker> {

		public override void Update(PlayerTracker self) {

			self.Update ();
		}
	}

	public class PlayerTracker : Component {

		bool Runable;

		GameMode Mode;

		public GameObject Target
		{
			get ;
			set ;
		}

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

			if (Target != null)
			{
				Transform camTransform = Camera.main.transform;
				Vector3 camPosition = camTransform.position;

				Vector3 playerPosition = this.Target.transform.position;

				// Vector3.Lerp clamps t to [0,1]. With deltaTime 0.016, t is 16, so the result is
				// simply playerPosition and the camera snaps to it.
				Vector3 lookPosition = Vector3.Lerp (camPosition, playerPosition, Time.deltaTime * 1000);
			
				lookPosition.x = 0f;

				lookPosition.y -= 1.8f;

				lookPosition.z = -30f;

				// The control-line position is fetched from the scene's LevelBuilder on every
				// frame.
				Vector3 controlLinePos=Game.Scene.GetComponent<LevelBuilder>().ControlLinePos;

				// For example, with Mission mode, the line at y = 10 and the target at y = 12:
				// lookPosition.y is 10.2, below 14, so it is raised to 14.
				float offSet= Mode == GameMode.Mission ? 4 : 5;

				if (lookPosition.y <controlLinePos.y+offSet) 
				{
					lookPosition.y=controlLinePos.y+offSet;
				}

				camTransform.position = lookPosition;
			}
		}

		public void Start ()
		{
			Runable = true;
		}

		public void Stop()
		{
			Runable = false;
		}

		public void Reset ()
		{
			Camera.main.transform.position=Vector3.zero;
		}

		public void SetMode(GameMode mode)
		{
			Mode = mode;
		}
	}
}
