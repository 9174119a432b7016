// Stand-in for the Spine runtime's SkeletonGraphic (Spine.Unity), the skeleton animation renderer
// of the UI. It is a stand-in: an empty component that draws nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
    }
}
