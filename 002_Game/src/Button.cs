using UnityEngine;

/// <summary>
/// Базовый класс кнопок меню. Обрабатывает нажатие мышью, касанием и клавишей Escape,
/// проигрывает анимацию и звук нажатия, а после окончания анимации вызывает событие клика.
/// </summary>
[AddComponentMenu("Menu/Button")]
public class Button : MonoBehaviour {
    //---Шаблон функции обратного вызова---\\
    protected delegate void eClick();

    protected eClick mClick;        //событие после окончания анимации нажатия
    protected eClick mButtonDown;   //событие в момент нажатия
    protected bool mLocked;         //блокировка кнопки
    protected bool mKey;            //реагировать ли на клавишу Escape

    //-----переменные класса----\\
    private static bool mLockAllButtons; //блокировка всех кнопок
    private bool mPress;                 //кнопка нажата, ждем окончания анимации

    public bool lockme {
        get {
            return mLocked;
        }
        set {
            mLocked = value;
        }
    }

    public static bool lockAllButtons {
        get {
            return mLockAllButtons;
        }
        set {
            mLockAllButtons = value;
        }
    }

    /// <summary>
    /// Регистрация данных кнопки, вызывается потомками в Start
    /// </summary>
    public void Started() {
        mPress = false;
        mKey = false;
        SoundCheck();
    }

    /// <summary>
    /// Проверка разрешения звука для кнопки
    /// </summary>
    public void SoundCheck() {
        ButtonSound.CheckAudio(gameObject);
    }

    void Update() {
        if (mLocked || mLockAllButtons) {
            return;
        }

        //анимация нажатия закончилась - вызываем событие клика
        if (mPress && !animation.isPlaying) {
            mPress = false;
            if (mClick != null) {
                mClick();
            }
        }

        //проверка касаний экрана
        foreach (Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit) && hit.collider == collider) {
                    OnMouseDown();
                    break;
                }
            }
        }

        //клавиша "назад"
        if (mKey && Input.GetKeyDown(KeyCode.Escape)) {
            OnMouseDown();
        }
    }

    void OnMouseDown() {
        if (mLocked || mLockAllButtons || mPress) {
            return;
        }

        mPress = true;
        animation.Play();   //анимация нажатия
        if (audio && audio.enabled) {
            audio.Play();   //звук нажатия
        }

        if (mButtonDown != null) {
            mButtonDown();
        }
    }
}
