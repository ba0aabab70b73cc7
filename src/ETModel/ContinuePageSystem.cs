/*
 * Forwards the framework's awake and destroy hooks for ContinuePage to its own Awake and Destroy,
 * so its notification registration and unregistration run at those points.
 */
using UnityEngine;
using ETModel;
using Util.Unity;

namespace ETModel
{
    [ObjectSystem]
    public class ContinuePageAwakeSystem : AwakeSystem<ContinuePage>
    {
        public override void Awake(ContinuePage self)
        {            
            self.Awake();
        }
    }

    [ObjectSystem]
    public class ContinuePageDestroySystem : DestroySystem<ContinuePage>
    {
        public override void Destroy(ContinuePage self)
        {
            self.Destroy();
        }
    }
}
