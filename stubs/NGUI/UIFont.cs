// Stand-in for NGUI's UIFont (NGUI is not served here): a bitmap font asset that labels point to; text is not
// drawn here, so it holds no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
