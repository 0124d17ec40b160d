// Stand-in for namespaces that src/ imports but uses nothing from (DOTween, Draralor, Google Mobile Ads):
// each needs one type to exist in C#, so each holds an empty internal placeholder.
namespace DG.Tweening
{
	// Placeholder: makes the namespace exist.
	internal class Placeholder { }
}

namespace Draralor
{
	// Placeholder: makes the namespace exist.
	internal class Placeholder { }
}

namespace GoogleMobileAds.Api
{
	// Placeholder: makes the namespace exist.
	internal class Placeholder { }
}
