// Stand-in for UnityEngine.UI's layout and masking components (GridLayoutGroup, RectMask2D): no layout computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour { }

    public class RectMask2D : UIBehaviour { }
}
