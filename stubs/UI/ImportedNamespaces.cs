// Stand-in for namespaces that src only imports (UnityEngine.UI.Extensions, TheraBytes.BetterUi, InControl, VISUALHYPE, DG.Tweening, UnityEngine.UIElements, UnityEngine.Tilemaps): each needs only to exist.
namespace UnityEngine.UI.Extensions
{
    internal static class UIExtensionsNamespacePlaceholder { }
}

namespace TheraBytes.BetterUi
{
    internal static class BetterUiNamespacePlaceholder { }
}

namespace InControl
{
    internal static class InControlNamespacePlaceholder { }
}

namespace VISUALHYPE
{
    internal static class VisualHypeNamespacePlaceholder { }
}

namespace DG.Tweening
{
    internal static class TweeningNamespacePlaceholder { }
}

namespace UnityEngine.UIElements
{
    internal static class UIElementsNamespacePlaceholder { }
}

namespace UnityEngine.Tilemaps
{
    internal static class TilemapsNamespacePlaceholder { }
}
