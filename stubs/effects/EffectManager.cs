// Stand-in for the EffectManager text-effect asset: keeps its text; the animation draws nothing.
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public string Text = "";

	public void PlayAnimation(float delay) { }
}
