/*
 * Shows and hides a panel by playing its named Animation clip forward on open and backward on
 * close. The object is deactivated once the reverse clip finishes, or at once if there is no
 * Animation.
 */
using UnityEngine;

public class PanelController : MonoBehaviour
{
	public string animName;
	public bool startDeactivate;

	private Animation animationComp;
	private float animTime;
	private bool isOpen;

	private void Start()
	{
		if(GetComponent<Animation>() != null)
		{
			animationComp = GetComponent<Animation>();
			// animTime is read once here, and PlayReverse waits that long before deactivating.
			animTime = animationComp[animName].length;
		}
		if(startDeactivate)
			gameObject.SetActive(false);
	}

	public void PlayForward()
	{
		gameObject.SetActive(true);
		isOpen = true;
		if(animationComp != null)
		{
			animationComp[animName].speed = 1;
			animationComp[animName].time = 0;
			animationComp.Play();
		}
	}

	public void PlayReverse()
	{
		isOpen = false;
		if(animationComp != null)
		{
			animationComp[animName].speed = -1;
			animationComp[animName].time = animationComp[animName].length;
			animationComp.Play();
			// SetInactive checks isOpen, so calling PlayForward during the reverse clip keeps the
			// panel active.
			Invoke("SetInactive", animTime);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	private void SetInactive()
	{
		if(!isOpen)
			gameObject.SetActive(false);
	}
}
