// Stand-in for EazyTools.SoundManager: src only imports the namespace.
namespace EazyTools.SoundManager { internal class Placeholder { } }
