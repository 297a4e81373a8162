// Replacement for DOTween (DG.Tweening): the game's files name these namespaces in using directives
// and call nothing in them; each holds one empty type so that the directive resolves.
namespace DG.Tweening.Core.Enums { internal static class NamespaceMarker { } }
namespace DG.Tweening.Core.Surrogates { internal static class NamespaceMarker { } }
namespace DG.Tweening.CustomPlugins { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Core { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Core.PathCore { internal static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Options { internal static class NamespaceMarker { } }
