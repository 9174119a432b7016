/*
 * Acts as a persistent main-menu canvas that hides every child screen and popup on load, then
 * shows or hides the cross-promo and parental-control screens and the message popups on request.
 * Initialize restarts a coroutine that, one frame later, resets the cross-promo screen and banner
 * and starts ParseManagerMT. When that manager reports all requests complete, two coroutines fill
 * the MT and MLP bottom panels with cross-promo icon slots, one slot per frame. Slots are reused
 * when marked free and otherwise instantiated from the prefab.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Zalmera
{
    public class UICanvasMainScene : MonoBehaviour
    {
        public static UICanvasMainScene Instance;

        public UIPopUpBanner popUpBanner;
        public UIPopUpMessage popUpMessage;
        public UIPopUpMessage popUpUnavailableGame;

        public UIScreenCrossPromo screenCrossPromo;
        public UIScreenParentalControl screenParentalControl;

        public System.Action OnShowInGameBtn;

        public UIIconCrossPromo crossPromoIconPrefab;

        public UIIconCrossPromo SelectedItem
        {
            get;
            set;
        }

        public bool doNotDisableCrossPromoInGameButton;

        public void Initialize()
        {
            Debug.Log("### MAIN CANVAS: Start initilization...");

            // A coroutine started by name can only be stopped by name, so stopping first leaves at
            // most one YStart running when Initialize is called again.
            StopCoroutine("YStart");
            StartCoroutine("YStart");
        }

        public void ShowScreen(UIScreen.Type type)
        {
            // Types without a case here are ignored without any error.
            switch(type)
            {
                case UIScreen.Type.CrossPromo:
                    screenCrossPromo.Show();
                    break;
                
                case UIScreen.Type.ParentalControl:
                    screenParentalControl.Show();
                    break;
            }
        }

        public void HideScreen(UIScreen.Type type)
        {
            switch(type)
            {
                case UIScreen.Type.CrossPromo:
                    screenCrossPromo.Hide();
                    break;
                
                case UIScreen.Type.ParentalControl:
                    screenParentalControl.Hide();
                    break;
            }
        }

        public void ShowPopup(UIPopup.Type type)
        {
            switch (type)
            {
                case UIPopup.Type.Message:
                    popUpMessage.Show();
                    break;

                case UIPopup.Type.Unavailable_Game:
                    popUpUnavailableGame.Show();
                    break;
            }
        }

        public void HidePopup(UIPopup.Type type)
        {
            switch (type)
            {
                case UIPopup.Type.Message:
                    popUpMessage.Hide();
                    break;

                case UIPopup.Type.Unavailable_Game:
                    popUpUnavailableGame.Hide();
                    break;
            }
        }

        // Error occurs while download data from the server
        public void ConnectionError()
        {
            ShowPopup(UIPopup.Type.Message);
        }

        public void GameUnavailable()
        {
            ShowPopup(UIPopup.Type.Unavailable_Game);
        }

        void Awake()
        {
            // The canvas survives scene loads, and Instance points to whichever copy ran Awake
            // last.
            DontDestroyOnLoad(gameObject);
            Instance = this;

            // Hide all screens at start
            foreach (var item in GetComponentsInChildren<UIScreen>(true))
            {
                // The true argument includes inactive children, so screens that start disabled are
                // hidden too.
                item.Hide();
            }

            // Hide all popups at start
            foreach (var item in GetComponentsInChildren<UIPopup>(true))
            {
                item.Hide();
            }

            // Awake subscribes here, and YStart removes and then re-adds the same handler, so
            // completion is handled once rather than twice.
            Singleton<ParseManagerMT>.instance.OnCompleteAllRequests += HandleCompleteAllRequests;
        }

        void OnDestroy()
        {
            // Any exception raised while reaching the manager during teardown is swallowed so that
            // destruction completes.
            try
            {
                Singleton<ParseManagerMT>.instance.OnCompleteAllRequests -= HandleCompleteAllRequests;
            }
            catch {}
        }

        // Getting new unused item
        private void GetNewItem(Transform parent)
        {
            // Get all childs for attaching a new one...

            UIIconCrossPromo newItem = null;

            // Claims the first child flagged CanBeUsed, including inactive ones, and makes it
            // visible; each call takes at most one slot.
            foreach (UIIconCrossPromo child in parent.GetComponentsInChildren<UIIconCrossPromo>(true))
            {
                // Find free element...
                if (child.CanBeUsed)
                {
                    newItem = child;

                    // Setup new game...
                    newItem.CanBeUsed = false;
                    newItem.Visibility = true;

                    break; // exit from loop
                }
            }

            // If there is no free element then create a new one
            if (newItem == null)
            {
                // The count is taken before instantiating, so the new item's index is zero-based:
                // with two existing icons, the new one gets index 2.
                int newIndex = parent.GetComponentsInChildren<UIIconCrossPromo>(true).Length;

                newItem = Instantiate<UIIconCrossPromo>(crossPromoIconPrefab, parent.transform);

                // Panels without a UIScreenCrossPromoBottomContent get an empty prefix.
                string tabName = string.Empty;
                UIScreenCrossPromoBottomContent bottomContent = parent.GetComponent<UIScreenCrossPromoBottomContent>();
                if (bottomContent != null)
                {
                    if (bottomContent.type == UIScreenCrossPromoBottomContent.GameType.MY_TOWN)
                    {
                        tabName = "mt_";
                    }
                    else
                    {
                        tabName = "mlp_";
                    }
                }

                // The ID and the object name use the same string, for example "mt_" plus the
                // manager's prefix plus 2 for the third icon in the MT panel.
                newItem.uniqueID = tabName + Singleton<ParseManagerMT>.instance.GetGameItemNamePrefix + newIndex.ToString();
                newItem.name = tabName + Singleton<ParseManagerMT>.instance.GetGameItemNamePrefix + newIndex.ToString();
                newItem.transform.localScale = Vector3.one;
                // Freshly created slots are marked taken but stay hidden, unlike reused slots,
                // which are shown.
                newItem.CanBeUsed = false;
                newItem.Visibility = false;
            }
        }

        // Initializes main menu & screens
        private void Reset(object sender)
        {
            Debug.Log("### UI MAIN CANVAS SCENE RESET");

            // Load crosspromo data & CDN icons...
            screenCrossPromo.Reset();

            popUpBanner.Reset();
            popUpBanner.Hide();

            // Started after the resets; its completion drives HandleCompleteAllRequests, which
            // builds the icon slots.
            Singleton<ParseManagerMT>.instance.Initialize();
        }

        IEnumerator YStart()
        {
            yield return null;

            Singleton<ParseManagerMT>.instance.OnCompleteAllRequests -= HandleCompleteAllRequests;
            Singleton<ParseManagerMT>.instance.OnCompleteAllRequests += HandleCompleteAllRequests;
            Reset(this);
        }

        // Create crosspromo icons
        IEnumerator YInstantiateMTCrossPromoIcons()
        {
            int countGamesList = Singleton<ParseManagerMT>.instance.GetMTGamesList.Count;
            int countChilds = screenCrossPromo.bottomContentMT.GetComponentsInChildren<UIIconCrossPromo>(true).Length;
            int count = 0;
            // Loops max(games, existing icons) times. For example, 4 games and 2 free icons claim
            // both icons and create two more, while 2 games and 5 free icons claim and show all 5.
            if (countGamesList > countChilds)
            {
                count = countGamesList;
            }
            else
            {
                count = countChilds;
            }

            for (int i = 0; i < count; i++)
            {
                GetNewItem(
                    screenCrossPromo.bottomContentMT.transform
                    );

                // Yielding spreads the work to one slot per frame.
                yield return null;
            }
        }

        IEnumerator YInstantiateMLPCrossPromoIcons()
        {
            // Follows the same steps as the MT version, over the MLP game list and panel.
            int countGamesList = Singleton<ParseManagerMT>.instance.GetMLPGamesList.Count;
            int countChilds = screenCrossPromo.bottomContentMLP.GetComponentsInChildren<UIIconCrossPromo>(true).Length;
            int count = 0;
            if (countGamesList > countChilds)
            {
                count = countGamesList;
            }
            else
            {
                count = countChilds;
            }

            for (int i = 0; i < count; i++)
            {
                GetNewItem(
                    screenCrossPromo.bottomContentMLP.transform
                    );

                yield return null;
            }
        }

        void HandleCompleteAllRequests(ParseManagerMT.RequestResult result)
        {
            Debug.Log("### MAIN CANVAS: result - " + result);

            // Restarting by name drops a half-finished pass, so a repeated completion starts both
            // panels over instead of running two passes at once.
            StopCoroutine("YInstantiateMTCrossPromoIcons");
            StartCoroutine("YInstantiateMTCrossPromoIcons");

            StopCoroutine("YInstantiateMLPCrossPromoIcons");
            StartCoroutine("YInstantiateMLPCrossPromoIcons");
        }
    }
}
