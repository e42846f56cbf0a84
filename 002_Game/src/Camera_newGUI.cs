/*
 * Keeps one shared instance that renders a second camera during GUI repaints and drives a rating
 * panel's animator through its "show" bool. Start finds both objects by name. OnShow opens the
 * panel only while a saved flag is 0, and OnGiveStars sets that flag, opens a store page and hides
 * the panel.
 */
using UnityEngine;

public class Camera_newGUI : MonoBehaviour
{
	public static Camera_newGUI instance {get; private set;}
	
	private Camera secondCamera;
	private Animator fiveStarsPanel;
	
	public bool isShow
	{
		get
		{
			return fiveStarsPanel != null && fiveStarsPanel.GetCurrentAnimatorStateInfo(0).IsName("5Stars_on"); 
		}
	}
	
	public void OnGUI()
	{
		// Rendering only on Repaint stops the extra camera from drawing again for each layout or
		// input event.
		if(Event.current.type == EventType.Repaint) 
			secondCamera.Render();
	}
	
	public void OnShow()
	{
		if(fiveStarsPanel != null && PlayerPrefs.GetInt("gfive", 0) == 0)
		{
			fiveStarsPanel.SetBool("show", true);
		}
	}
	
	public void OnHide()
	{
		if(fiveStarsPanel != null)
		{
			fiveStarsPanel.SetBool("show", false);
		}
	}
	
	public void OnGiveStars()
	{
		PlayerPrefs.SetInt("gfive", 1);
		Application.OpenURL("market://details?id=com.lanriza.oneup");
		OnHide();
	}
	
	public void Awake()
	{
		if(instance == null) instance = this;
		else if(instance != this) DestroyImmediate(gameObject);
	}
	
	public void Start()
	{
		GameObject findGO = GameObject.Find("CameraNewGUI");
		if(findGO != null) secondCamera = findGO.GetComponent<Camera>();
		
		findGO = GameObject.Find("5StarsPanel");
		if(findGO != null) fiveStarsPanel = findGO.GetComponent<Animator>();
	}
}
