using System;
using UnityEngine;

public class BestTimeAtackScore : MonoBehaviour
{
	string[]	levelsName			= {
		"1_level_1", "1_level_2", "1_level_3", "1_level_4", "1_level_5", "1_level_6", "1_level_7", "1_level_8", // 8
	"2_level_1", "2_level_2", "2_level_3", "2_level_4", "2_level_5", "2_level_6", "2_level_7", "2_level_8", // 8
	"3_level_1", "3_level_2", "3_level_3", "3_level_4", "3_level_5", "3_level_6", "3_level_7", "3_level_8"	// 8
	};		// todos os nomes da fases
	
	public GameObject cover;		// capa tapando quano nao passou de fase ainda

	// Use this for initialization
	void Start ()
	{
		int levelsNotDone = levelsName.Length;

		foreach(string levelName in levelsName)
		{
			string stringStars = PlayerPrefs.GetString(levelName, string.Empty);

			if( stringStars == string.Empty ) break;

			string[] arrayStars = stringStars.Split('-'); // estrelas ganhas / estrelas possiveis

			if( arrayStars.Length > 1 )
			{
				int maxStars = int.Parse(arrayStars[1]); // estrelas possiveis
				int stars = int.Parse(arrayStars[0]); // estrelas ganhas

				// caso nao tenha pego todas as estrelas
				if( stars != maxStars ) break;
			}
			// mais uma estrela pega
			levelsNotDone--;
		}
		
		if( levelsNotDone > 0 ) // caso nao tenha cumprido todos os requisitos do jogo
		{
			Transform parent = transform.parent;
			(parent.GetComponent(typeof(ButtonPlay)) as ButtonPlay ).enabled = false;
			(parent.GetComponent(typeof(Animation)) as Animation ).enabled = false;
			(parent.GetComponent(typeof(AudioSource)) as AudioSource ).enabled = false;
			gameObject.active = false;
			cover.active = true;
		}
		else
		{
			cover.active = false;

			float time = PlayerPrefs.GetFloat(TimeAtack.BEST_TIME_PREFF_KEY, 0f);
			if(time <= 0f)
			{
				gameObject.active = true;
				(GetComponent(typeof(TextMesh)) as TextMesh).text = "-- --";
			}
			else
			{
				gameObject.active = true;
				(GetComponent(typeof(TextMesh)) as TextMesh).text = 
					string.Format("{0:00}:{1:00}", Mathf.Floor(time/60), Mathf.Floor(time%60));
			}
		}
	}
}
