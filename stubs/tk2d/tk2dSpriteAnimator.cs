// Stand-in for 2D Toolkit's tk2dSpriteAnimator: only a Behaviour that can be enabled or disabled; it plays nothing.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour { }
