// Stand-in for the ad vendor's Common.XDialog (its test-mode dialog component): shows nothing.
using UnityEngine;

namespace Common
{
	public class XDialog : MonoBehaviour
	{
	}
}
