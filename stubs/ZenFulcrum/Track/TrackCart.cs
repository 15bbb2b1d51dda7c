// Stand-in for the track asset's cart, not the asset: the game's scripts only turn it off to derail
// a cart, so it holds nothing.
using UnityEngine;

namespace ZenFulcrum.Track
{
	public class TrackCart : MonoBehaviour { }
}
