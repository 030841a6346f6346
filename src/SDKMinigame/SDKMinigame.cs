// Imported by FacebookManager; the namespace only has to exist.
namespace SDKMinigame
{
}
