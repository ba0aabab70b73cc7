/*
 * Holds the player's profile and session data as a component. The ObjectSystem awake hook loads
 * saved fields from disk through PlayerModelHelper, and the destroy hook writes them back. Fields
 * marked NonSerialized are left out of the saved JSON. The Obj-backed properties read and write
 * the attached scene object and return defaults when none is attached.
 */
using UnityEngine;
using System;

namespace ETModel
{
	[ObjectSystem]
	public class PlayerModelAwakeSystem : AwakeSystem<PlayerModel> {

		public override void Awake(PlayerModel self) {

			self.Awake ();
		}
	}

	[ObjectSystem]
	public class PlayerModelDestroySystem : DestroySystem<PlayerModel> {

		public override void Destroy(PlayerModel self) {

			self.Destroy ();
		}
	}

	public class PlayerModel : Component {

		public long Id;

		public string Name;

		public string HeadUrl;

		public Gender Sex;

		/// <summary>
		/// JsonUtility skips NonSerialized fields, so Score is not written to the save file.
		/// </summary>
		[NonSerialized]
		public long Score;

		public long HighestScore_Normal;

		public long HighestScore_Challenge;

		public long Gold;

		public bool PassGuide;

		public string Language;

		[NonSerialized]
		public float Duration;

		[NonSerialized]
		public bool IsDead;

		/// <summary>
		/// As an auto-property, Obj is not serialized by JsonUtility. The properties below act on
		/// it only when it is set.
		/// </summary>
		public GameObject Obj
		{
			get ;
			set ;
		}

		public bool Physicable
		{
			get 
			{
				if(Obj!=null)
				{
					// Requires Obj to carry a Rigidbody2D.
					return Obj.GetComponent<Rigidbody2D>().simulated;
				}
				else 
				{
					return false;
				}

			}
			set
			{
				if (Obj!=null)
				{
					Obj.GetComponent<Rigidbody2D>().simulated=value;

					if (value)	//Must be set after Physicable;
					{
						// Re-enabling simulation clears velocity, rotation and angular velocity,
						// so the body restarts at rest instead of resuming its earlier motion.
						Rigidbody2D rb=Obj.GetComponent<Rigidbody2D>();

						rb.velocity=Vector2.zero;

						rb.rotation=0f;

						rb.angularVelocity=0f;
					}
				}
			}
		}

		public Vector2 LocalPosition
		{
			get 
			{ 
				if (Obj != null) 
				{
					Vector3 v3= Obj.transform.localPosition;

					// Only x and y are returned. The setter converts the Vector2 to a Vector3 with
					// z = 0, so any local z is reset on assignment.
					return new Vector2 (v3.x, Obj.transform.localPosition.y);
				}
				else 
				{
					return Vector2.zero;
				}
			}
			set 
			{
				if (Obj != null) 
				{
					Obj.transform.localPosition = value;
				}
			}
		}

		public Quaternion LocalRotation
		{
			get 
			{  
				if (Obj != null) 
				{
					return Obj.transform.localRotation;
				}
				else 
				{ 
					return Quaternion.identity;
				}
			}
			set 
			{
				if (Obj != null) 
				{
					Obj.transform.localRotation = value;
				} 
			}
		}

		public void Awake()
		{
			// Loading runs at component awake, so saved values are in place before other code
			// reads the model.
			PlayerModelHelper.Read (this);
		}

		public void Destroy()
		{
			PlayerModelHelper.Save (this);
		}

	}

}
