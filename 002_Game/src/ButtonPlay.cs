using UnityEngine;

/// <summary>
/// Класс работает и в дебаге и в релизе. Данный класс работает с кнопкой для старта игры.
/// Она выключает контент, также делает эффект затухания и загружает сцену.
/// </summary>
[AddComponentMenu("Menu/Button Play")]
public class ButtonPlay : Button {
    //тут называем сцену для перехода, которую мы хотим загрузить после затухания
    public string sceneToGo; //Адресная строка к сцене 
    //ОБьект плавного затухания между сценами
    private Fade fadeOut;    //Fade-Out

    void Start () {
        Started();
        mClick = new eClick(EventClick);
    }

    //в этом методе ищем закладку fadeOut, также включаем ее
    private void EventClick() {
        //ищем compenent, что мы задали тэгом fadeOut
        fadeOut = GameObject.FindWithTag(Tags.fadeOut).GetComponent<Fade>();
        //и присваиваем ему делегат вызова...
        fadeOut.eventStop = delegate(Fade f)
        {
            //...загрузку сцены после затухания
            Application.LoadLevel(sceneToGo);
        };
        fadeOut.enabled = true;  //Разрешаем его
    }
}
