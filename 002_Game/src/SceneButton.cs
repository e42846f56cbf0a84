using UnityEngine;

[AddComponentMenu("Menu/Scene Button")]
public class SceneButton : Button
{
	private static readonly string lockedLabelName = "locked"; // nome do gameObjet do locket 
	private static readonly string screwLabelName = "screwTable"; // nome do objet que representa a tela que fica os parafusos
	private static readonly string txtScrewName = "scewLabel"; // nome do objeto que exibe o numero de paraufuso log a baixo do botao
	private static readonly string txtLabelName = "txt"; // nome do objeto que exibe o texto do botao (no caso o numero da fase)

	public int sceneNumber;
	
	private Renderer mLockedLabel;
	private Renderer mScrewLabel;
	private TextMesh mTxtScrew;
	private TextMesh mTxtLabel;

	public string sceneNameEnlargement = string.Empty; // é concatenado atras do nomeFase
	
	GameObject txtNew;

	void Awake()
	{
		// pegar uma referencia dos objetos
		string nameObject;
		foreach(Transform child in transform)
		{
			nameObject = child.name;
			if( lockedLabelName == nameObject )
			{
				mLockedLabel = child.gameObject.renderer;
			}
			else if( screwLabelName == nameObject )
			{
				mScrewLabel = child.gameObject.renderer;
			}
			else if( txtScrewName == nameObject )
			{
				mTxtScrew = child.gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
			}
			else if( txtLabelName == nameObject )
			{
				mTxtLabel = child.gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
			}
		}
		txtNew = transform.FindChild("txt_New").gameObject;

		// setar o numero da fase
		mTxtLabel.text = this.sceneNumber.ToString();

		// setar como trancado
		this.locked = true;
	}

	// inicilaizacao da classe
	void Start()
	{
		Started();
		// a faze da super clase fica livre
		mClick = new eClick(ClickEvent);
	}
	
	public bool locked
	{
		get { return mLockedLabel.gameObject.activeSelf; }
		set { 
			if( value )	// trancando 
			{
				mLockedLabel.gameObject.SetActive(true);
				mScrewLabel.enabled = false;
				mTxtScrew.renderer.enabled = false;
				txtNew.SetActive(false);
				mLocked = true;
			}
			else // destrancando
			{
				mLockedLabel.gameObject.SetActive(false);
				txtNew.SetActive(true);
				mLocked = false;
				// carregar o status anterior
				LoadPrefScene();
			}
		}
	}

	void LoadPrefScene()
	{
		// quantidade de screw nescessario para abrir
		string levelname = transform.parent.GetComponent<ZoneGroup>().groupName + "_" + sceneNumber.ToString() + sceneNameEnlargement;

		if( WindowScew.GetScrewStatus( levelname ) == 0 ) return;
		
		mScrewLabel.enabled = true;
		mTxtScrew.renderer.enabled = true;
		txtNew.SetActive(false);
		
		string[] array = WindowScew.GetScrewStatusAll(levelname);
		
		mTxtScrew.text = array[1] + " / " + array[0];
	}
	
	void ClickEvent()
	{
		Fade fade = GameObject.FindWithTag(Tags.fadeOut).GetComponent(typeof(Fade)) as Fade;
		fade.eventStop = (Fade f) => {
			string scene = transform.parent.GetComponent<ZoneGroup>().groupName + "_" + sceneNumber.ToString();
			Application.LoadLevel(scene);
		};
		fade.enabled = true;
	}
}
