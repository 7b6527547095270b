// Stand-in for asset-store plug-ins that the game only imports (no member is used): DOTween, SimpleJSON,
// fastJSON, Google Play Games and the uGUI extensions; and UnityEngine.Assertions, also imported only. Each namespace holds one internal marker so that it exists.
namespace DG.Tweening { static class Marker { } }
namespace SimpleJSON { static class Marker { } }
namespace fastJSON { static class Marker { } }
namespace GooglePlayGames { static class Marker { } }
namespace GooglePlayGames.BasicApi { static class Marker { } }
namespace UnityEngine.UI.Extensions { static class Marker { } }
namespace UnityEngine.Assertions { static class Marker { } }
