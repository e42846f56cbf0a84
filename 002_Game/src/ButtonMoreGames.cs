using UnityEngine;

/// <summary>
/// Класс работает и в дебаге и в релизе. Класс отвечает за кнопку "other games", 
/// у которой при нажатии проходит соответствующий звук.
/// </summary>
[AddComponentMenu("Menu/Button More Games")]
public class ButtonMoreGames : Button { //Класс работает и в дебаге и в релизе
    // Use this for initialization
    void Start () {
        Started();  //регистрация данных
        mClick = new eClick(EventClick);//регистрация данных
    }

    private void EventClick() {
        GameObject.FindWithTag("Popup").BroadcastMessage("ShowPopup");//отправка широковещательного сообщения обьекту "popup"
    }
}
