/*
 * Turns taps into callbacks. On each frame where the primary mouse button goes down, it casts a 2D
 * ray from the pressed screen point through the main camera, counting only block-layer colliders.
 * If something is hit, that hit's GameObject is passed to OnTouch. With no hit or no subscriber,
 * nothing happens.
 */
using System;
using UnityEngine;

namespace ETModel
{
	[ObjectSystem]
	public class TouchSensorAwakeSystem : AwakeSystem<TouchSensor> {

		public override void Awake(TouchSensor self) 
		{
			self.Awake ();
		}
	}

	[ObjectSystem]
	public class TouchSensorDestroySystem : DestroySystem<TouchSensor> {

		public override void Destroy(TouchSensor self) 
		{
			self.Destroy ();
		}

	}

	[ObjectSystem]
	public class TouchSensorUpdateSystem : UpdateSystem<TouchSensor> {

		public override void Update(TouchSensor self) 
		{
			self.Update ();
		}

	}

	public class TouchSensor : Component 
	{

		public Action<GameObject> OnTouch;

		public void Awake()
		{
			
		}

		public void Destroy()
		{

		}

		public void Update()
		{
			if (Input.GetMouseButtonDown (0))
			{

				Vector3 p = Input.mousePosition;

				Ray ray = Camera.main.ScreenPointToRay (new Vector3 (p.x, p.y, 0));

				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, float.PositiveInfinity, Util.Unity.LayerMaskHelper.NameToLayer (AppConst.Layer_Block));

				// A null collider means the ray found nothing on the block layer.
				if (hit.collider != null) 
				{
					Transform t = hit.transform;

					if (t != null)
					{
						if (OnTouch != null) {

							OnTouch (t.gameObject);
						}

					}
				}
			}
		}

	}

}
