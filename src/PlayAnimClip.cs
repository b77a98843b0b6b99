using UnityEngine;

/// <summary>
/// Plays animClipName on its object's Animation each time it is enabled (ScriptToggler sets the
/// clip, then enables it). selectedIndex is the clip's place in the inspector's clip list.
/// With no clip name it plays the Animation's default clip.
/// </summary>
[RequireComponent(typeof(Animation))]
public class PlayAnimClip : MonoBehaviour
{
	public string animClipName = string.Empty;
	public int selectedIndex = 0;

	void OnEnable()
	{
		Animation anim = GetComponent<Animation>();
		if (string.IsNullOrEmpty(animClipName))
		{
			anim.Play();
		}
		else
		{
			anim.Play(animClipName);
		}
	}
}
