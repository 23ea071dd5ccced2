using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>What the scenes and prefabs hold for issue 13's part of the game.</summary>
public static class Promo
{
    /// <summary>The studio's servers (the *.example hosts): a folder shipped with the example.</summary>
    public static readonly string ServerFolder = Path.Combine(AppContext.BaseDirectory, "PromoServer");

    /// <summary>Scene 0: managers that live across scenes.</summary>
    public static void AddManagers()
    {
        WebCacher.ServerRoot = new Uri(ServerFolder).AbsoluteUri;
        Make.Add<DeviceReport>("DeviceReport");
    }

    public static void AddToMap(Transform canvas)
    {
        AddPromo(canvas);
        Make.Button("RateMeButton", canvas, "Rate us").gameObject.AddComponent<RateMeButton>();
    }

    public static void AddToGame(Transform canvas)
    {
        AddPromo(canvas);
    }

    /// <summary>The promo button and the cross-promo popup it opens; the popup's button opens the store page.</summary>
    private static void AddPromo(Transform canvas)
    {
        Button button = Make.Button("AppPromoAdButton", canvas);
        button.gameObject.AddComponent<AppPromoAdButton>().img = button.GetComponent<Image>();

        GameObject popup = Make.Object("CrossPromoUI", canvas);
        popup.AddComponent<PlaneTweener>();
        CrossPromoUI ui = popup.AddComponent<CrossPromoUI>();
        ui.footer = Make.Add<TweenMe>("Footer", popup.transform);
        Make.Button("PromoStoreButton", ui.footer.transform, "Play free", ui.Click);
        Make.Button("ClosePromoButton", popup.transform, "Close", ui.Close);
    }

    /// <summary>Prints what the device would show outside the game: each page opened, and an app update on offer.</summary>
    private class DeviceReport : MonoBehaviour
    {
        private int urls;
        private bool update;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        private void Update()
        {
            for (; urls < Host.OpenedUrls.Count; urls++)
            {
                GameHost.Out.WriteLine("opened " + Host.OpenedUrls[urls]);
            }
            if (!update && AppVersionReader.HasInstance && AppVersionReader.Instance.UpdateAvailable)
            {
                update = true;
                GameHost.Out.WriteLine("app {0}: update available{1}", Application.version, AppVersionReader.Instance.ForceUpdateRequired ? ", required" : "");
            }
        }
    }
}
