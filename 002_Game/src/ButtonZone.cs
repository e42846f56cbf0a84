using UnityEngine;

/// <summary>
/// Данный класс реализован в связке с ZoneGroup. Также работает и в дебаге и в релизе.
/// Класс отвечает за кнопки выбора уровня, за число уровней, также за показ
/// из-за преобразования вьюшки ZoneLevelSelected
/// </summary>
[AddComponentMenu("Menu/Button Zone")]
public class ButtonZone : Button {
    public ZoneMover zone;  //Обьект перемещения между зонами
    //LvL Group
    public int numberZoneGroup;

    public ZoneLevelSelected selectedView;  //Отображение выбранной зоны(работает только в связке с zonemover)

    public bool lockButton {
        get {
            return lockme;
        }
        set {
            lockme = value;
            if (value) {
                selectedView.ShowMe();
            } else {
                selectedView.HideMe();
            }
        }
    }

    // Use this for initialization
    void Start () {
        Started();
        mClick = new eClick(EventClick);
    }

    private void EventClick() {
        //тут присваимаем zone.showZoneGroup значение numberZoneGroup - 1
        zone.showZoneGroup = numberZoneGroup - 1;
        selectedView.ShowMe();//отправление сообщения в selectedView
    }
}
