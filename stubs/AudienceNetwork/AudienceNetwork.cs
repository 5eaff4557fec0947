// Stand-in for the Facebook Audience Network SDK (AudienceNetwork): interstitials and banners that
// load, show and close with no ad server. Callbacks come on a later frame through the component
// that Register adds to the object, as the SDK's do; every show and dispose prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50, RECTANGLE_HEIGHT_250 }
    public enum AdPosition { CUSTOM, TOP, BOTTOM }

    // Delivers the SDK's callbacks on the frame after they were queued.
    public class AdHandler : MonoBehaviour
    {
        readonly Queue<Action> callbacks = new Queue<Action>();
        internal void later(Action callback) => callbacks.Enqueue(callback);
        void Update()
        {
            for (int n = callbacks.Count; n > 0; n--) callbacks.Dequeue()?.Invoke();
        }
    }

    public abstract class Ad : IDisposable
    {
        protected readonly string placement_id;
        protected AdHandler handler;
        protected bool loaded, disposed;
        protected Ad(string placementId) { placement_id = placementId; }

        public void Register(GameObject gameObject) => handler = gameObject.GetComponent<AdHandler>() ?? gameObject.AddComponent<AdHandler>();

        // An empty placement id fails to load; any other loads.
        public bool LoadAd()
        {
            handler.later(() =>
            {
                if (disposed) return;
                loaded = placement_id.Length > 0;
                if (loaded) did_load(); else did_fail("invalid placement id");
            });
            return true;
        }
        public bool IsValid() => loaded && !disposed;
        protected abstract void did_load();
        protected abstract void did_fail(string error);
        protected void print(string what) => Debug.Log("ad: " + what + " " + placement_id);

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            print(GetType().Name + " disposed");
        }
        public static implicit operator bool(Ad ad) => (object)ad != null && !ad.disposed;
    }

    public sealed class InterstitialAd : Ad
    {
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, interstitialAdDidClose, interstitialAdActivityDestroyed;
        public Action<string> InterstitialAdDidFailWithError;
        public InterstitialAd(string placementId) : base(placementId) { }
        protected override void did_load() => InterstitialAdDidLoad?.Invoke();
        protected override void did_fail(string error) => InterstitialAdDidFailWithError?.Invoke(error);

        // Shows full screen; the player closes it on a later frame.
        public bool Show()
        {
            if (!IsValid()) return false;
            print("interstitial shown full screen");
            loaded = false;
            handler.later(() =>
            {
                InterstitialAdWillLogImpression?.Invoke();
                handler.later(() => interstitialAdDidClose?.Invoke());
            });
            return true;
        }
    }

    public sealed class AdView : Ad
    {
        public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public Action<string> AdViewDidFailWithError;
        readonly AdSize size;
        bool impression_logged;
        public AdView(string placementId, AdSize size) : base(placementId) { this.size = size; }
        protected override void did_load() => AdViewDidLoad?.Invoke();
        protected override void did_fail(string error) => AdViewDidFailWithError?.Invoke(error);

        public bool Show(AdPosition position) => show("at " + position);
        public bool Show(double y) => show("at y " + y);
        public bool Show(double x, double y, double width, double height) => show("at x " + x + " y " + y + " size " + width + "x" + height);

        // A banner logs its impression once it is first shown.
        bool show(string where)
        {
            if (!IsValid()) return false;
            print(size + " banner shown " + where);
            if (!impression_logged)
            {
                impression_logged = true;
                handler.later(() => { if (!disposed) AdViewWillLogImpression?.Invoke(); });
            }
            return true;
        }
    }
}
