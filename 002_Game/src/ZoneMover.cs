using UnityEngine;

public class ZoneMover : MonoBehaviour
{
	public static readonly string lastZoneSelected = "last_zone_selected";

	private static readonly float smooth = 0.2f; // velocidade da interpoalçao da animaçao das camadas da dificuldade

	public ZoneGroup[] zones; 					// as camadas da dificuldade
	public ButtonZone[] buttons;				// os botoes das camadas de dificuldade

	Transform mBegin;							// metade da da direita da janela, ponto de inicio de movimento
	Transform mEnd;								// metade da esquerda da janela, ponto do fim do movimento
	
	ZoneGroup mLast;							// ultimo ZoneGroup que foi selecionado
	ZoneGroup mNext;							// o proximo a ser selecionado
	
	ButtonZone mBLast;							// ultimo botao que foi selecionado
	ButtonZone mBNext;							// o proximo a ser selecionado

	Vector3 mCurrenVelocity; 					// velocidade atual da interpolaçao
	
	Element mElem;							// tras o estado atual

	public int showZoneGroup
	{
		set { 
			if( value < 0 ) value = 0;
			else if( value >= zones.Length ) value = zones.Length - 1;
			
			ChoiceZone(value);
			
			enabled = true;
		}
	}
	
	void OnDrawGizmos()
	{
		Transform transf = transform;
		
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transf.position, 0.5f);
		
		Gizmos.color = Color.green;
		Transform child_begin = null;
		Transform child_end = null;
		string nameChild;
		foreach(Transform child in transform)
		{
			nameChild = child.name;
			if( nameChild == "begin") child_begin = child;
			else if( nameChild == "end") child_end = child;
		}
		if( child_begin != null && child_end != null)
		{
			Gizmos.DrawLine(child_begin.position, child_end.position);
			Gizmos.DrawWireSphere(child_begin.position, 0.2f);
			Gizmos.DrawWireSphere(child_end.position, 0.2f);
		}
	}

	void Awake()
	{
		enabled = false;

		// procurar os frames
		string nameChild;
		foreach(Transform child in transform)
		{
			nameChild = child.name;
			if( nameChild == "begin") mBegin = child;
			else if( nameChild == "end") mEnd = child;
		}

		// referencia sempre vai estar lockedado
		mLast = zones[0];
		mBLast = buttons[0];
		mBLast.lockButton = true;

		// bucar um status passado salvo
		int lastZone = PlayerPrefs.GetInt(lastZoneSelected, 0);
		showZoneGroup = lastZone;
	}

	// Update is called once per frame
	void Update ()
	{
		// executar o movimento padrao enquato no foram trocados
		switch( mElem )
		{
			case Element.first:
			if( mLast == null )
			{
				mElem = Element.second;
				return;
			}
			Transform transf1 = mLast.transform;
			transf1.position = Vector3.SmoothDamp(transf1.position, mBegin.position, ref mCurrenVelocity, smooth);

			float distance = (transf1.position - mBegin.position).magnitude;

			if( distance < 0.1f) 
			{
				mBLast.lockButton = mBLast == mBNext;
				mElem = Element.second;
			}
			break;
			case Element.second:
			if( mNext == null )
			{
				// se elemento nao existir
				enabled = false;
				return;
			}
			Transform transf2 = mNext.transform;
			transf2.position = Vector3.SmoothDamp(transf2.position, mEnd.position, ref mCurrenVelocity, smooth);

			float distance2 = (transf2.position - mEnd.position).magnitude;

			if( distance2 < 0.1f)
			{
				mLast = mNext;
				mBLast = mBNext;
				enabled = false;
				Button.lockAllButtons = false;
			}
			break;
		}
	}

	void ChoiceZone( int zoneIndex )
	{
		mNext = zones[zoneIndex];
		mBNext = buttons[zoneIndex];
		
		mBNext.lockButton = true;

		mElem = Element.first;
		Button.lockAllButtons = true;
		
		// Save playerPrefs
		PlayerPrefs.SetInt(lastZoneSelected, zoneIndex);
	}


	enum Element
	{
		first,
		second
	}
}
