/*
 * Stand-in for the Google Mobile Ads plugin: no ad network is reached. A rewarded video or banner
 * is loaded at once (OnAdLoaded is raised on the next frame, as the plugin raises it after the
 * request); a rewarded video shown plays to its end at once: OnAdRewarded, then OnAdClosed.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        bool carregado;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            carregado = true;
            Motor.AoProximoQuadro(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        }

        public bool IsLoaded() => carregado;

        public void Show()
        {
            if (!carregado) return;
            carregado = false;
            Debug.Log("Anúncio em vídeo exibido até o fim");
            OnAdRewarded?.Invoke(this, new Reward { Type = "chance", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        internal static void Limpar()
        {
            Instance = new RewardBasedVideoAd();
            BannerView.exibido = false;
        }
    }

    public class BannerView
    {
        /// <summary>Whether a banner is on screen now (the ad's state; not the plugin's API).</summary>
        public static bool exibido { get; internal set; }

        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => Motor.AoProximoQuadro(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
        public void Show() => exibido = true;
        public void Hide() => exibido = false;
        public void Destroy() => exibido = false;
    }
}
