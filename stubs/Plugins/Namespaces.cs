// Stands in for plug-ins that src names in `using` lines but uses nothing from
// (QuabeRex, GameApp, MineTia, Holder, Commons, SkinnyType, Anti-Cheat Toolkit's ObscuredTypes).
// A namespace only exists in a compiled assembly through a type, so each holds one internal,
// unused marker class.
namespace QuabeRex { internal static class NamespaceMarker { } }
namespace GameApp { internal static class NamespaceMarker { } }
namespace MineTia { internal static class NamespaceMarker { } }
namespace Holder { internal static class NamespaceMarker { } }
namespace Commons { internal static class NamespaceMarker { } }
namespace SkinnyType { internal static class NamespaceMarker { } }
namespace CodeStage.AntiCheat.ObscuredTypes { internal static class NamespaceMarker { } }
