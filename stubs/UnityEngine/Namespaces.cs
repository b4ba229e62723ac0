// Stand-in for engine namespaces that some scripts name in a using line but take nothing from.
namespace UnityEngine.Events { }
namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }
