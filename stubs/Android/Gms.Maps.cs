// Stand-in for Google Maps (Android.Gms.Maps): a map fragment whose view is the map, GoogleMap with its
// camera, markers, polylines, marker clicks and load callback (the map reports itself loaded once its view is
// first shown, as a map renders only then), and the factories the app calls. Nothing is
// drawn: the device prints the camera and each marker ("Marker - #N "title" (lat, lon) icon") under the
// map, and "marker N" clicks marker N (the click listener, else the camera centres on it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Stubs;

namespace Android.Gms.Maps
{
    public partial interface IOnMapReadyCallback { void OnMapReady(GoogleMap googleMap); }

    /// <summary>Its view is the map; GetMapAsync answers on the next turn of the main thread, as the map loads.</summary>
    public partial class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        MapView view;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => view = new MapView(Context);
        public void GetMapAsync(IOnMapReadyCallback callback) => Host.Post(() => callback.OnMapReady((view ??= new MapView(Context)).Map));
    }

    /// <summary>The map's view: prints the camera, then the markers and routes as its items.</summary>
    public partial class MapView : Android.Widget.FrameLayout
    {
        public readonly GoogleMap Map = new GoogleMap();
        public MapView(Context context) : base(context) { Map.View = this; }
        public override ViewStates Visibility { get => base.Visibility; set { base.Visibility = value; Map.Loaded(); } }
        public override string Describe() => "camera " + Map.CameraPosition;
        public override IEnumerable<View> ShownChildren => base.ShownChildren
            .Concat(Map.Markers.Select((m, i) => (View)new Marker(Context, "#" + i + " \"" + m.Title + "\" " + Map.Text(m.Position) + (m.Icon != null ? " icon " + m.Icon : ""))))
            .Concat(Map.Polylines.Select(p => (View)new Polyline(Context, p.Points.Count + " points from " + Map.Text(p.Points.FirstOrDefault()) + " to " + Map.Text(p.Points.LastOrDefault()))));
        public override bool Pick(int position, int child = -1) => Map.ClickMarker(position);

        /// <summary>A marker or a route as the device prints it.</summary>
        public partial class Marker : View
        {
            readonly string text;
            public Marker(Context context, string text) : base(context) { this.text = text; }
            public override string Describe() => text;
        }
        public partial class Polyline : Marker { public Polyline(Context context, string text) : base(context, text) { } }
    }

    public partial class GoogleMap : Java.Lang.Object
    {
        public readonly List<Marker> Markers = new List<Marker>();
        public readonly List<Polyline> Polylines = new List<Polyline>();
        IOnMarkerClickListener markerClick;
        IOnMapLoadedCallback loaded;
        internal View View;

        public UiSettings UiSettings { get; } = new UiSettings();
        bool myLocation;
        /// <summary>As on the phone: turning the my-location layer on without a location permission throws.</summary>
        public bool MyLocationEnabled
        {
            get => myLocation;
            set => myLocation = value && !Host.Granted.Contains("android.permission.ACCESS_FINE_LOCATION") && !Host.Granted.Contains("android.permission.ACCESS_COARSE_LOCATION")
                ? throw new System.Security.SecurityException("my location requires permission ACCESS_FINE_LOCATION or ACCESS_COARSE_LOCATION") : value;
        }
        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);
        public event EventHandler<CameraChangeEventArgs> CameraChange;

        public void MoveCamera(CameraUpdate update)
        {
            CameraPosition = new CameraPosition(update.Target, update.Zoom ?? CameraPosition.Zoom);
            CameraChange?.Invoke(this, new CameraChangeEventArgs(CameraPosition));
        }
        public void AnimateCamera(CameraUpdate update) => MoveCamera(update);
        public void Clear() { Markers.Clear(); Polylines.Clear(); }
        public Marker AddMarker(MarkerOptions options) { var m = new Marker(options); Markers.Add(m); return m; }
        public Polyline AddPolyline(PolylineOptions options) { var p = new Polyline(options.Points.ToList()); Polylines.Add(p); return p; }
        public void SetOnMarkerClickListener(IOnMarkerClickListener listener) => markerClick = listener;
        /// <summary>The map has loaded its tiles: answered once, on the next turn of the main thread, when its view is shown (it and its parents visible: at once, else when the view is made visible).</summary>
        public void SetOnMapLoadedCallback(IOnMapLoadedCallback callback) { loaded = callback; Loaded(); }
        internal void Loaded()
        {
            for (var v = View; v != null; v = v.ParentView) if (v.Visibility != ViewStates.Visible) return;
            if (loaded != null) Host.Post(loaded.OnMapLoaded);
            loaded = null;
        }

        /// <summary>The user taps marker N: the listener is asked; unless it returns true, the camera centres on it.</summary>
        public bool ClickMarker(int n)
        {
            if (n < 0 || n >= Markers.Count) return false;
            var m = Markers[n];
            if (markerClick?.OnMarkerClick(m) != true) MoveCamera(new CameraUpdate(m.Position, null));
            return true;
        }

        internal string Text(LatLng p) => p == null ? "-" : string.Format(CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####})", p.Latitude, p.Longitude);

        public partial interface IOnMarkerClickListener { bool OnMarkerClick(Marker marker); }
        public partial interface IOnMapLoadedCallback { void OnMapLoaded(); }
        public partial class CameraChangeEventArgs : EventArgs
        {
            public CameraChangeEventArgs(CameraPosition position) { Position = position; }
            public CameraPosition Position { get; }
        }
    }

    public partial class UiSettings : Java.Lang.Object
    {
        public bool MyLocationButtonEnabled { get; set; } = true;
        public bool AllGesturesEnabled { get; private set; } = true;
        public void SetAllGesturesEnabled(bool enabled) => AllGesturesEnabled = enabled;
    }

    public partial class CameraUpdate : Java.Lang.Object
    {
        public readonly LatLng Target;
        public readonly float? Zoom;
        internal CameraUpdate(LatLng target, float? zoom) { Target = target; Zoom = zoom; }
    }

    public static partial class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
        /// <summary>Centres on the bounds (the zoom that fits them is not worked out: nothing is drawn).</summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate(bounds.Center, null);
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int width, int height, int padding) => new CameraUpdate(bounds.Center, null);
    }
}

namespace Android.Gms.Maps.Model
{
    public partial class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####}) zoom {2}", Target.Latitude, Target.Longitude, Zoom);
    }

    public partial class BitmapDescriptor : Java.Lang.Object
    {
        readonly string source;
        internal BitmapDescriptor(string source) { this.source = source; }
        public override string ToString() => source;
    }

    public static partial class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) { var r = Host.ResourceName(resourceId); return new BitmapDescriptor(r == null ? resourceId.ToString() : "@" + r.Value.kind.ToLower() + "/" + r.Value.name); }
        public static BitmapDescriptor FromBitmap(Android.Graphics.Bitmap image) => new BitmapDescriptor("bitmap");
    }

    public partial class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position; internal string Title; internal BitmapDescriptor Icon;
        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    public partial class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions o) { Position = o.Position; Title = o.Title; Icon = o.Icon; }
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public BitmapDescriptor Icon { get; private set; }
        public Java.Lang.Object Tag { get; set; }
        public void SetIcon(BitmapDescriptor icon) => Icon = icon;
    }

    public partial class PolylineOptions : Java.Lang.Object
    {
        internal readonly List<LatLng> Points = new List<LatLng>();
        public PolylineOptions Add(LatLng point) { Points.Add(point); return this; }
    }

    public partial class Polyline : Java.Lang.Object
    {
        internal Polyline(List<LatLng> points) { Points = points; }
        public IList<LatLng> Points { get; }
        public int Color { get; set; }
        public float Width { get; set; }
    }

    public partial class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);

        public partial class Builder : Java.Lang.Object
        {
            readonly List<LatLng> points = new List<LatLng>();
            public Builder Include(LatLng point) { points.Add(point); return this; }
            /// <summary>As on the phone: building bounds that include no point fails.</summary>
            public LatLngBounds Build() => points.Count == 0 ? throw new InvalidOperationException("no included points")
                : new LatLngBounds(new LatLng(points.Min(p => p.Latitude), points.Min(p => p.Longitude)), new LatLng(points.Max(p => p.Latitude), points.Max(p => p.Longitude)));
        }
    }
}
