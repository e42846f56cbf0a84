using UnityEngine;

/// <summary>
/// Класс работает и в дебаге и в релизе. Данный класс работает с кнопкой которая возвращает
/// к предыдущей загруженой сцене.
/// </summary>
[AddComponentMenu("Menu/Button Back")]
public class ButtonBack : Button {
    public string backScene;    //Сцена, которую мы хотим загрузить при возвращении

    void Start() {
        //Регистрация данных
        Started();
        mClick = new eClick(ClickEvent); //Регистрация события и события при нажатии
        mKey = true; //регистрация данных
    }

    private void ClickEvent() {
        Fade f = GameObject.FindWithTag(Tags.fadeOut).GetComponent<Fade>();//ищем обьект fadeOut, какой обьект получим по закладкам
        f.eventStop=delegate(Fade f1) {
            Application.LoadLevel(backScene); //Загружаем сцену, что через $backScene - это мы задавали вручную
        };
        f.enabled = true;  //Разрешаем его
    }
}
