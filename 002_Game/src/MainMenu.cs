using UnityEngine;

/// <summary>
/// Класс реализует элементы GUI главного меню для отображения на экране.
/// </summary>
[AddComponentMenu("Menu/Main Menu")]
public class MainMenu : MonoBehaviour {
    public GUISkin skin;   //сторонний параметр(GUI) показывает как юзать UNITY/GUI

    public Rect buttonPlay;         //|
    public Rect buttonMusic;        //|
    public Rect buttonSound;        //|
    public Rect buttonMoreGames;    //|

    public Texture2D texPlay;       //| <--- Расположение необходимых элементов
    public Texture2D texMusic;      //|
    public Texture2D texSound;      //|
    public Texture2D texMoreGames;  //|

    //---Уже переменные класса DECLANATION---\\
    private Matrix4x4 size; //Для того чтобы матрица при открытии работала

    void Start() {
        size = GarvalixGUI.GetMyResolution(); //получаем матрицу
    }

    /// <summary>
    /// Отобразить блок в Editor-e unity
    /// </summary>
    void OnDrawGizmos() {
        Vector3 pos = transform.position; //получаем текущие сведения о обьекте
        Gizmos.color = Color.red;
        Gizmos.DrawLine(pos + Vector3.left * 0.5f, pos + Vector3.right * 0.5f);
        Gizmos.DrawLine(pos + Vector3.forward * 0.5f, pos + Vector3.back * 0.5f);
        Gizmos.DrawLine(pos + Vector3.down * 0.5f, pos + Vector3.up * 0.5f);
    }

    void OnGUI() {
        GUISkin oldSkin = GUI.skin;//сохраняем старый GUI skin
        Matrix4x4 matrix = GUI.matrix; //сохраняем старую матрицу
        GUI.skin = skin;//прописывается в unity этот параметр
        GUI.matrix = size;//Присваиваем матрицу

        GUI.Button(buttonPlay, texPlay);    //**PLAY**
        GUI.Button(buttonSound, texSound);  //**SOUND**
        GUI.Button(buttonMusic, texMusic);  //**MUSIC**
        GUI.Button(buttonMoreGames, texMoreGames);//**MORE GAMES**

        GUI.skin = oldSkin; //возвращаем все то что имело более раннюю состояния
        GUI.matrix = matrix; //возвращаем матрицу
    }
}
