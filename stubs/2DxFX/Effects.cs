// Stand-in for 2DxFX sprite effects: the three components with the fields the game sets; nothing is drawn.
using UnityEngine;

public class _2dxFX_Color : MonoBehaviour { public Color _Color; }
public class _2dxFX_GoldFX : MonoBehaviour { public float Gold; }
public class _2dxFX_NewTeleportation2 : MonoBehaviour { public float _Fade; }
