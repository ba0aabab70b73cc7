/*
 * Drives a dialog object found at a fixed scene path, with Yes and No buttons, a title, tips text
 * and a Yes button whose look switches between free, paid and continue modes. Awake looks the
 * object up, wires the buttons to the OnYes and OnNo callbacks and subscribes to language-switch
 * notifications; Destroy unsubscribes, so the two must be paired. Each accessor looks its child up
 * again by path under Go, so Awake must run before any of them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Util.Unity;

namespace ETModel
{
    public class ContinuePage : Component, INotificationListener
    {
        /// <summary>
        /// These are read at click time, so they may be assigned or replaced after Awake; a null
        /// callback makes the click do nothing.
        /// </summary>
        public System.Action         OnYes;
        public System.Action         OnNo;

        private GameObject              Go;

        public ContinuePage() { }

        public void Awake()
        {
            this.Go              = GameObject.Find("Global/UI/GameCanvas/ContinuePage");

            this.Go.transform.Find("Image/Btns/Yes").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnYes != null)
                {
                    OnYes();
                }
            });

            this.Go.transform.Find("Image/Btns/No").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (this.OnNo != null)
                {
                    OnNo();
                }
            });

            NotificationManager.Regist(NotificationType.App_Language_Switch, this);
        }

        public void Destroy()
        {
            NotificationManager.UnRegist(NotificationType.App_Language_Switch, this);
        }

        /// <summary>
        /// Unlike Yesable, this keeps the button visible but unclickable, and tints its Image2 gray
        /// while disabled and white otherwise.
        /// </summary>
        public void SetYesInteractable(bool interactable)
        {
            this.Go.transform.Find("Image/Btns/Yes").GetComponent<Button>().interactable = interactable;
            this.Go.transform.Find("Image/Btns/Yes/Image2").GetComponent<Image>().color = interactable? Color.white: Color.gray;
        }

        /// <summary>
        /// Shows or hides the whole Yes button through its active flag.
        /// </summary>
        public bool Yesable
        {
            get { return Go.transform.Find("Image/Btns/Yes").gameObject.activeSelf; }
            set { Go.transform.Find("Image/Btns/Yes").gameObject.SetActive(value); }
        }

        public bool Noable
        {
            get { return Go.transform.Find("Image/Btns/No").gameObject.activeSelf; }
            set { Go.transform.Find("Image/Btns/No").gameObject.SetActive(value); }
        }

        public string Title
        {
            get { return Go.transform.Find("Image/Title").GetComponent<Text>().text; }
            set { Go.transform.Find("Image/Title").GetComponent<Text>().text = value; }
        }

        public string Tips
        {
            get { return Go.transform.Find("Image/Tips").GetComponent<Text>().text; }
            set { Go.transform.Find("Image/Tips").GetComponent<Text>().text = value; }
        }

        /// <summary>
        /// Writes the cost shown in mode 2; for example 5 becomes "x5".
        /// </summary>
        public void SetValue(long val)
        {
            Go.transform.Find("Image/Btns/Yes/Text").GetComponent<Text>().text = string.Format("x{0}", val);
        }

        public void SetMode(int mode)
        {
            // 1 免费
            // 2 付费
            // 3 继续

            GameObject text  = Go.transform.Find("Image/Btns/Yes/Text").gameObject;
            GameObject icon  = Go.transform.Find("Image/Btns/Yes/Image").gameObject;
            GameObject icon2 = Go.transform.Find("Image/Btns/Yes/Image2").gameObject;
            GameObject text2 = Go.transform.Find("Image/Btns/Yes/Text2").gameObject;

            // Mode 1 shows only Image2, mode 2 shows Text and Image (the value set by SetValue),
            // mode 3 shows only Text2; any other value leaves the children as they are.
            switch (mode)
            {
                case 1:
                    text.SetActive(false);
                    icon.SetActive(false);
                    icon2.SetActive(true);
                    text2.SetActive(false);
                    break;
                case 2:
                    text.SetActive(true);
                    icon.SetActive(true);
                    icon2.SetActive(false);
                    text2.SetActive(false);
                    break;
                case 3:
                    text.SetActive(false);
                    icon.SetActive(false);
                    icon2.SetActive(false);
                    text2.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        public void Show()
        {
            GameObjectHelper.Active(Go);
        }

        public void Hide()
        {
            GameObjectHelper.Deactive(Go);
        }

        /// <summary>
        /// On a language switch only the No label and the Yes Text2 label are refreshed; Title and
        /// Tips keep whatever the caller set.
        /// </summary>
        public void Handle(NotificationData data)
        {
            if (data.Type == NotificationType.App_Language_Switch)
            {
                this.Go.transform.Find("Image/Btns/No/Text").GetComponent<Text>().text    = LanguageHelper.Current.GameCanvas.ContinuePage.No_Text;
                this.Go.transform.Find("Image/Btns/Yes/Text2").GetComponent<Text>().text  = LanguageHelper.Current.GameCanvas.ContinuePage.Yes_Text2;
            }
            
        }
    }
}
