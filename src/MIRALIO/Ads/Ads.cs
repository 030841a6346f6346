// Imported by MenuEventListener; the namespace only has to exist.
namespace MIRALIO.Ads
{
}
