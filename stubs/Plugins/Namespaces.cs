// Stands in for outside packages the game imports but uses nothing from: their namespaces only. A namespace
// reaches another assembly only through a type in it, so each holds one empty internal marker.
namespace Soomla.Store { internal static class Marker { } }
namespace EasyMobile { internal static class Marker { } }
namespace Heyzap { internal static class Marker { } }
namespace GameSparks.Api.Responses { internal static class Marker { } }
namespace Holoville.HOTween { internal static class Marker { } }
namespace MiniJSON { internal static class Marker { } }
namespace GooglePlayGames.BasicApi.Multiplayer { internal static class Marker { } }
namespace GooglePlayGames.OurUtils { internal static class Marker { } }
namespace UnityEngine.UI { internal static class Marker { } }
