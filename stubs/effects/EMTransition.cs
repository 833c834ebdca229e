// Stand-in for the EMTransition screen-transition asset: keeps its duration; playing draws nothing.
using UnityEngine;

public class EMTransition : MonoBehaviour
{
	public float duration = 1f;

	public void Play() { }
}
