/*
 * Holds the character still at level start and later replaces itself with the gameplay components.
 * Start adds an AudioSource, passes the mesh renderer and next level name to GuyHit, and waits for
 * the Fade stop event; gravity is off from Awake until Start. Once the fade has stopped,
 * LateUpdate counts down three seconds, then adds the movement components and removes this one.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Guy/Guy Starter")]
public class GuyStarter : MonoBehaviour
{
	public static readonly string resourceGuiSkin = "Assets/GUI/GarvalixSkin.guiskin";
	public static readonly string resourceMeshRenderer = "hero";
	public static readonly string resourceTextureLive = "Assets/GUI/gfx_ui/g_life.psd";
	public static readonly string resourceTextureDot = "Assets/GUI/gfx_ui/g_square.psd";
	public static readonly string resourceTextureScrew = "Assets/GUI/gfx_ui/g_screw.psd";


	public string nextLevelName;
	public AudioClip au1;
	public AudioClip au2;
	public GuyMove.GuyWalkDirection walkDirection = GuyMove.GuyWalkDirection.right;
	private bool stoped = true;
	private float waitTime = 3f;

	private void Awake()
	{
		rigidbody.useGravity = false;
	}


	private void Start()
	{
		// make guy join to world
		gameObject.AddComponent<AudioSource>();

		GuyHit hit = GetComponent<GuyHit>();
		
		hit.meshRenderer = gameObject.transform.FindChild("Hero").FindChild(resourceMeshRenderer).renderer;
		hit.nextLevelName = nextLevelName;

		Fade fade = GameObject.FindWithTag(Tags.fade).GetComponent<Fade>();
		fade.eventStop += delegate(Fade fadeBuild) { 
			stoped = false;
		};
		
		rigidbody.useGravity = true;
	}

	private void LateUpdate()
	{
		if (this.stoped)
		{
			return;
		}
		if (waitTime > 0f)
		{
			this.waitTime -= Time.deltaTime;
			return;
		}

		enabled = false;
		AddScripts();
	}
	
	
	private void AddScripts()
	{
		gameObject.AddComponent(typeof(GuyAnim));
		gameObject.AddComponent(typeof(GuyJumper));
		gameObject.AddComponent(typeof(GuyBubleRotate));
		
		// Order matters: GuyMove's OnEnable runs inside AddComponent and reads GuyJumper and sends
		// animation messages, so those components come first. walkDirection is set after that but
		// before GuyMove's Start applies it.
		GuyMove guyMove = (GuyMove)gameObject.AddComponent(typeof(GuyMove));
		guyMove.walkDirection = walkDirection;
		
		gameObject.AddComponent(typeof(GuyRotUp));
		
		Destroy(this);
	}	
}
