// Stand-in for Unity UI Extensions (UnityEngine.UI.Extensions): src only imports the namespace.
namespace UnityEngine.UI.Extensions { internal class Placeholder { } }
