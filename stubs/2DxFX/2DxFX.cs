// Stand-in for the 2DxFX plug-in: the two effect behaviours, switched on and off; nothing is drawn.
using UnityEngine;

public class _2dxFX_Wave : MonoBehaviour { }
public class _2dxFX_ColorRGB : MonoBehaviour { }
