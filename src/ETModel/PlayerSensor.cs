/*
 * Detects the player's death. Start launches a coroutine that checks Target once per second and
 * invokes OnDead once the check reports death, and Stop cancels it. The check raycasts straight
 * down from Target against blocks and the control line. Target must be set before Start, or
 * CheckIfDead throws inside the coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using Util.Unity;

namespace ETModel
{
	[ObjectSystem]
	public class PlayerSensorAwakeSystem : AwakeSystem<PlayerSensor> {

		public override void Awake(PlayerSensor self) {

			self.Awake ();
		}
	}

	[ObjectSystem]
	public class PlayerSensorDestroySystem : DestroySystem<PlayerSensor> {

		public override void Destroy(PlayerSensor self) {
			self.Destroy ();
		}
	}

	public class PlayerSensor : Component {

		public Action OnDead;

		Util.Unity.Coroutine Coroutine_CheckIfDead;

		public void Awake()
		{
			
		}

		public void Destroy()
		{
			
		}

		public GameObject Target
		{
			get ;
			set ;
		}

		public void Start()
		{
			Log.Debug ("Player sensor Start!");

			// The previous runner's object is destroyed before a new one is created, so only one
			// check loop is kept by this sensor.
			if (Coroutine_CheckIfDead != null)
			{
				GameObject.Destroy (Coroutine_CheckIfDead.gameObject);
			}

			Coroutine_CheckIfDead= CoroutineHelper.Get (DoCheckIfDead ());

			Coroutine_CheckIfDead.Run ();
		}

		public void Stop()
		{ 
			if (Coroutine_CheckIfDead != null)
			{
				Coroutine_CheckIfDead.Cancel ();

				GameObject.Destroy (Coroutine_CheckIfDead.gameObject);

				// Clearing the field lets Stop be called again without effect and lets Start skip
				// the cleanup.
				Coroutine_CheckIfDead = null;
			}
		}

		public bool TryDetect()
		{
			Vector2 centerPosition = new Vector2( Target.transform.position.x, Target.transform.position.y);

			Vector2 controlLinePosition=GameObject.Find("ControlLine").transform.position;

			// Only colliders on the block and control-line layers can be hit.
			RaycastHit2D hit=Physics2D.Raycast (centerPosition, Vector2.down ,float.PositiveInfinity,LayerMaskHelper.NameToLayer(AppConst.Layer_Block)|LayerMaskHelper.NameToLayer(AppConst.Layer_ControlLine));

			// Death is reported when nothing lies below Target, or when the body hit moves faster
			// than 10 units per second. The hit object must carry a Rigidbody2D.
			if (hit.transform == null || hit.transform.GetComponent<Rigidbody2D>().velocity.magnitude > 10) 
			{
				return true;
			} 
			else 
			{
				// Otherwise, death means Target is more than 3 units below the ControlLine object.
				// For example, with the line at y = 2 and Target at y = -1.5, -1.5 < -1 is true.
				return centerPosition.y< controlLinePosition.y-3f;
			}

		}

		public bool CheckIfDead()
		{
			Log.Debug ("CheckIfDead");
			if (Target!=null) 
			{
				return TryDetect ();
			} 
			else 
			{
				throw new ArgumentNullException ("Sensor's target == null");
			}
		}

		IEnumerator DoCheckIfDead()
		{
			do
			{
				// The wait comes before each check, so the first check happens one second after
				// Start. The loop ends on the first true result.
				yield return new WaitForSeconds (1);
			}
			while (!CheckIfDead());

			// Reached at most once per Start, right after the loop exits.
			if (OnDead != null)
			{ 
				OnDead ();
			}
		}
	}

}
