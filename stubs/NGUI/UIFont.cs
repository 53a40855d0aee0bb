// Stand-in for NGUI's UIFont: a bitmap font asset. Nothing is drawn, so it holds no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
