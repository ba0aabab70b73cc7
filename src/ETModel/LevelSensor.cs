/*
 * Polls once per second until a short downward 2D raycast from the local player's position hits
 * the control-line layer, then marks the level finished and raises OnFinish. Start and Stop own a
 * single helper coroutine, replacing any earlier one.
 */
using System;
using System.Collections;
using UnityEngine;
using Util.Unity;

namespace ETModel
{
    /// <summary>
    /// Framework hook that forwards the component's awake to LevelSensor.Awake.
    /// </summary>
    [ObjectSystem]
    public class LevelSensorAwakeSystem : AwakeSystem<LevelSensor>
    {
        public override void Awake(LevelSensor self)
        {
            self.Awake();
        }
    }

    /// <summary>
    /// Framework hook that forwards the component's destroy to LevelSensor.Destroy.
    /// </summary>
    [ObjectSystem]
    public class LevelSensorDestroySystem : DestroySystem<LevelSensor>
    {
        public override void Destroy(LevelSensor self)
        {
            self.Destroy();
        }
    }

    public class LevelSensor : Component
    {
        public Action OnFinish;

        /// <summary>
        /// Set back to false by Start and set to true only when the polling coroutine sees a hit.
        /// </summary>
        bool isFinished = false;

        //检查失败的 Coroutine
        Util.Unity.Coroutine Coroutine_CheckIfFinish;

        public void Awake()
        {}

        public void Destroy()
        { }

        public void Start()
        {
            this.isFinished = false;

            // Cancels a check still running from an earlier Start, so only one poll loop is
            // active.
            this.Stop();

            this.Coroutine_CheckIfFinish = CoroutineHelper.Get(this.DoCheckIfFinish());
            this.Coroutine_CheckIfFinish.Run();
        }

        public void Stop()
        {
            if (this.Coroutine_CheckIfFinish != null)
            {
                this.Coroutine_CheckIfFinish.Cancel();
                // Also destroys the helper's GameObject after cancelling, which is where the
                // coroutine runs.
                GameObject.Destroy(this.Coroutine_CheckIfFinish.gameObject);
            }
        }

        public bool HasFinish()
        {
            return isFinished;
        }

        /// <summary>
        /// Casts 1.2 units straight down from the player's x/y position; RaycastHit2D.transform is
        /// null when nothing on the mask is hit.
        /// </summary>
        public Transform TryDetect() {
            Vector3 selfPos = PlayerProxy.GetModel(Main.Get().Self).Obj.transform.position;
            Vector2 selfPos2D = new Vector2(selfPos.x, selfPos.y);
            return Physics2D.Raycast(selfPos2D, Vector2.down, 1.2f, LayerMaskHelper.NameToLayer(AppConst.Layer_ControlLine)).transform;
        }

        public bool CheckIfFinish() {
            return TryDetect() != null;
        }

        IEnumerator DoCheckIfFinish()
        {
            do
            {
                // The wait comes before each check, so a finish is reported no sooner than one
                // second after Start.
                yield return new WaitForSeconds(1);
            }while(!CheckIfFinish());

            this.isFinished = true;

            if (this.OnFinish != null)
            {
                this.OnFinish();
            }
        }
    }
}
