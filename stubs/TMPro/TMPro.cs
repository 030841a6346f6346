// Stand-in for TextMesh Pro: src only imports the namespace.
namespace TMPro { internal class Placeholder { } }
