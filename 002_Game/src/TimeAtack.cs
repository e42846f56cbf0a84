using UnityEngine;

public class TimeAtack : MonoBehaviour {
    public GUISkin skin;                 //Необходимые параметры
    public Rect positionCurrentTime;     //
    public Rect positionBestTime;        //
    public Font font;                    //

    public static readonly string BEST_TIME_PREFF_KEY = "bestTimePreffKey"; //Ключ для сохранения данных

    public float startWaitTime;

    private float time;      //Текущее время
    private float bestTime;  //Лучшее время
    private bool paused;

    public void PauseGame() {
        paused = true;
    }

    public void UnPauseGame() {
        paused = false;
    }

    public void NextLevel() {
        if (bestTime > time) {
            //Сохранить параметры
            PlayerPrefs.SetFloat(BEST_TIME_PREFF_KEY, time);
        }
    }

    void OnGUI() {
        GUISkin oldSkin = GUI.skin; //сохраняем старый skin
        Matrix4x4 oldMatrix = GUI.matrix; //сохраняем старую матрицу
        GUI.skin = skin; //присваеваем новый skin
        GUI.matrix = GarvalixGUI.GetMyResolution(); //присваеваем матрицу
        GUI.depth = 18; //высокий слой
        //--временное сохранение текущего шрифта--\\
        Font tempFont = GUI.skin.label.font;
        GUI.skin.label.font = font;
        //--Задаем цвет сообщений----\\
        GUI.color = Color.white;
        //--Вывод--\\
        GUI.Label(positionCurrentTime,
            string.Format("{0:00}:{1:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60))
            );
        GUI.skin.label.font = tempFont;//возвращаем шрифт по умолчанию
        //--востанавливаем данные--\\
        GUI.skin = oldSkin;
        GUI.matrix = oldMatrix;
    }


    /// <summary>
    /// Отобразить блок в Editor-e unity
    /// </summary>
    void OnDrawGizmos() {
        Transform t = transform;
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(t.position, new Vector3(1, 1, 1));
    }

    void Awake() {
        tag = Tags.guiTimeAtack;
    }

    void Start() {
        time = 0.0f;//сбрасываем состояние таймера
        bestTime = PlayerPrefs.GetFloat(BEST_TIME_PREFF_KEY, 100000); //получаем сохраненное время, если оно отсутствует
        //то результат будет равен 100000!

        if (startWaitTime > 0)
        {
            paused = true;
            Invoke("UnPauseGame", startWaitTime);
        }
    }

    void Update() {
        if (paused) {
            return;  //Если игра приостановлена
            //то нет смысла в дальнейших действиях
            //следовательно значит заканчиваем функцию
        }
        time += Time.deltaTime; //увеличиваем текущее время
    }
}
