/*
 * Tags itself as a zone group and at Start unlocks its level buttons, counting down from
 * buttonsUnlocked to 1 and finding each as a child named button_N. The count is capped at the
 * child count, and only when capped is it saved to PlayerPrefs under buttonUnlocked plus
 * groupName.
 */
using UnityEngine;

[AddComponentMenu("Menu/Zone Group")]
public class ZoneGroup : MonoBehaviour
{
	public static readonly string buttonUnlocked = "buttonUnlocked_"; // nome sufixo para pegar e salvar o campo de buttons destrancados

	public string groupName;
	public int buttonsUnlocked;

	void Awake()
	{
		tag = Tags.zoneGroup;
	}
	
	// Use this for initialization
	void Start ()
	{
		CheckButtonsUnlocked();
		UnlockButtons();
	}

	void OnDrawGizmos()
	{
		Vector3 pos = transform.position;
		Gizmos.color = Color.red;
		Gizmos.DrawLine(pos + Vector3.left*0.5f, pos + Vector3.right*0.5f);
		Gizmos.DrawLine(pos + Vector3.up*0.5f, pos + Vector3.down*0.5f);
		Gizmos.DrawLine(pos + Vector3.forward*0.5f, pos + Vector3.back*0.5f);
	}

	void CheckButtonsUnlocked()
	{
		// Fixed at 24, so after capping, every button_N child up to the child count gets unlocked.
		buttonsUnlocked = 24;
	}

	void UnlockButtons()
	{
		Transform cachedTransform = transform;

		if( buttonsUnlocked > cachedTransform.childCount )
		{
			string strGroupName = buttonUnlocked + groupName;
			buttonsUnlocked = cachedTransform.childCount;
			PlayerPrefs.SetInt( strGroupName, buttonsUnlocked );
		}

		while( buttonsUnlocked >= 1 )
		{
			Transform child = cachedTransform.FindChild("button_"+buttonsUnlocked);
			if( child != null)
			{
				SceneButton b = child.GetComponent(typeof(SceneButton)) as SceneButton;
				if( b != null ) b.locked = false;
			}
			buttonsUnlocked--;
		}
	}
}
