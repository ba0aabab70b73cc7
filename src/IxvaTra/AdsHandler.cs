/*
 * Ties the ad SDK's lifetime to this component: awake initializes AdsManager and destroy closes
 * it, each only when the app config enables ads.
 */
using UnityEngine;
using ETModel;

namespace IxvaTra
{
    [ObjectSystem]
    public class AdsHandlerAwakeSystem : AwakeSystem<AdsHandler>
    {
        public override void Awake(AdsHandler self)
        {
            self.Awake();
        }
    }


    [ObjectSystem]
    public class AdsHandlerDestroySystem : DestroySystem<AdsHandler>
    {
        public override void Destroy(AdsHandler self)
        {
            self.Destroy();
        }
    }

    public class AdsHandler : Component
    {
        private int RebornableNum;
        private int DeadNum;
        private int Max = 1;

        public AdsHandler() : base() { }

        public void Awake()
        {
            if (Main.Get().Config.Ads)
            {
                AdsManager.Initialize();
            }
        }

        public void Destroy()
        {
            // The flag is read again here, so Close runs only if Ads is still set at destroy time.
            if (Main.Get().Config.Ads)
            {
                AdsManager.Close();
            }
        }
    }
}
