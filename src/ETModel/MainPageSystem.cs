/*
 * Registers the hooks through which the framework forwards Awake, Destroy and per-frame Update
 * calls for each MainPage to the matching MainPage methods.
 */
using UnityEngine;
using Util.Unity;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ETModel
{
    [ObjectSystem]
    public class MainPageAwakeSystem : AwakeSystem<MainPage>
    {
        public override void Awake(MainPage self)
        {
            self.Awake();
        }
    }

    [ObjectSystem]
    public class MainPageDestroySystem : DestroySystem<MainPage>
    {
        public override void Destroy(MainPage self)
        {
            self.Destroy();
        }
    }

    [ObjectSystem]
    public class MainPageUpdateSystem : UpdateSystem<MainPage>
    {
        public override void Update(MainPage self)
        {
            self.Update();
        }
    }
}
