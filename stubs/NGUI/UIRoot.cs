// Stand-in for NGUI's UIRoot: a fixed manual height of 720 pixels.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public float pixelSizeAdjustment { get { return (float)manualHeight / Screen.height; } }
}
