/*
 * Framework hooks that forward the Main component's awake and destroy to Main.Awake and
 * Main.Destroy; the awake is what starts the whole loading sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Util.Unity;

namespace ETModel
{
    [ObjectSystem]
    public class MainAwakeSystem : AwakeSystem<Main>
    {
        public override void Awake(Main self)
        {
            self.Awake();
        }
    }

    [ObjectSystem]
    public class MainDestroySystem : DestroySystem<Main>
    {
        public override void Destroy(Main self)
        {
            self.Destroy();
        }
    }
}
