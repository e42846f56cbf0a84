using UnityEngine;

[AddComponentMenu("GUI/Info Window")]
public class InfoWindow : MonoBehaviour {
    //----публичные данные----\\
    public GUISkin skin; //Skin
    public Texture2D texBacground, texButtonExit, //текстуры окна
                     texButtonContinue, texScrew,
                     texReply;

    public Rect position;

    public Rect positionButtonExit;
    public Rect positionButtonContinue;
    public Rect positionScrew;
    public Rect positionLabelScew;
    public Rect positionReply;
    public Rect positionName;

    public string screenName;
    public int fontSize = 5;
    public Color colorLabelScreenName = Color.white;
    public Type type;

    //---Шаблоны функций обратного вызова---\\
    public delegate void ButtonEvent(InfoWindow wind);

    public delegate void ActionEvent(Type type);

    public enum Type {
        /// <summary>
        /// Окно продолжения игры
        /// </summary>
        continues,
        /// <summary>
        /// Пауза игры
        /// </summary>
        pause,
        /// <summary>
        /// Окно провала
        /// </summary>
        failed
    }

    public event ButtonEvent buttonYes;
    public event ButtonEvent buttonNo;
    public event ButtonEvent buttonCancel;

    static bool mShowWindow;
    GUIContent mEmptyContent;
    bool mLockButton;

    #region shader resource
    public static readonly string resourceGuiSkin = "Assets/GUI/GarvalixSkin.guiskin";
    public static readonly string resourceTextureColor = "Assets/GUI/b_dot.png";
    #endregion

    #region openOrClose
    public void Show(ButtonEvent bYes, ButtonEvent bNo, ButtonEvent bCancel) {
        if (mShowWindow) {
            //попытка повторного вызова данного окна - не разрешается!
            return;
        }

        enabled = true;            //разрешить отображение окна
        mShowWindow = true;        //разрешить запрет повторного вызова окна

        buttonYes = bYes;          //
        buttonNo = bNo;            //} сохраняем события обратного вызова
        buttonCancel = bCancel;    //

        mLockButton = false;       //разблокируем кнопки

        LockControler();           //блокировка контролера

        if (animation != null) {   //если параметр анимации не равен пустому (задан в редакторе)
            animation.Play();      //то играть анимацию запуска
        }

        PlayJingle();              //проигрывать музыку

        if (type == Type.continues) {          //если этот вызов сделан для окна продолжения
            Camera_newGUI.instance.OnShow();   //то отображаем окно показа нового уровня
        }

        //если это окно провала вызываем функцию...
        //если окно продолжения(первая страница)
        if (type == Type.failed || type == Type.continues) {
            GameObject timeAtack = GameObject.FindWithTag(Tags.guiTimeAtack);     //находим обьект в котором содержиться время
            if (timeAtack != null) {                                              //если такой обьект существует
                timeAtack.SendMessage("PauseGame", SendMessageOptions.DontRequireReceiver);   //то паузимся
            }
        }
    }

    public void Hide() {
        enabled = false;           //Запрещаем отображение
        if (mShowWindow) {         //если окно уже перед этим отображалось
            mShowWindow = false;   //то присваиваем возможность отображения
        }
    }
    #endregion

    #region unityEvents
    /// <summary>
    /// Инициализация. Этот метод выполняется при загрузке UNITY
    /// </summary>
    public void Awake() {
        enabled = false;           //запрещаем отображение GUI элементов
        mShowWindow = false;       //разрешаем отображение элементов

        switch (type) {     //смотрим какое окно мы загружаем
            case Type.continues:  //"продолжения"
                tag = Tags.guiContinue;//присваиваем tag, который содержит все функции этого окна
                break;
            case Type.failed:      //"провала"
                tag = Tags.guiFailed;//присваиваем tag, который содержит все функции этого окна
                break;
            case Type.pause:       //"паузы"
                tag = Tags.guiPause;//присваиваем tag, который содержит все функции этого окна
                break;
        }

        mEmptyContent = new GUIContent(); //выделяем память для GUI элементов

        mLockButton = false;//Разблокируем кнопки

        string name;
        //перебор дочерних элементов
        foreach (Transform child in transform) {
            name = child.name;
            //если элемент равен "jingle" 
            if (name == "jingle") {
                soundJingle = child.gameObject; //то запоминаем его
                //если элемент равен "click"
            } else if (name == "click") {
                soundClick = child.gameObject;   //то запоминаем его
            }
        }
    }

    public void Start() {
        //Вызов менеджер языков
        string name = Quantized.Game.SingleDontDestroy<Quantized.Game.Languages.LanguageManager>.instance.FindText(base.name, Application.systemLanguage);
        screenName = name == null ? screenName : name;
    }

    public void OnGUI() {
        GUISkin oldSkin = GUI.skin;
        Matrix4x4 matrix = GUI.matrix;
        //получаем старый фон
        Texture2D oldBackground = skin.box.normal.background;
            
        skin.box.normal.background = texBacground;  //присваеваем новый фон
        GUI.skin = skin;                //у старого присваеваем новый skin
        //Эта бокс функция необходима для блокировки нажатия на кнопки под слоем окна
        GUI.Box(new Rect(position.x - 100, position.y - 100, Screen.width + 110, Screen.height + 110), mEmptyContent);

        GUI.matrix = GarvalixGUI.GetMyResolution();  //присваеваем матрицу

        int oldFontSize = GUI.skin.label.fontSize; //сохраняем старый размер фона
        GUI.skin.label.fontSize = fontSize;           //установаливаем новый размер фона

        GUI.depth = 19; //превышеный слой
        //отображаем все элементы
        GUI.BeginGroup(position);
        #region show elements
        Color oldColor = GUI.color; //сохраняем цвет элементов
        GUI.color = colorLabelScreenName;
        GUI.Label(positionName, screenName);
        GUI.color = oldColor;

        if (GUI.Button(positionButtonExit, texButtonExit)) {   //нажата кнопка "выйти в меню"
            if (!mLockButton && buttonNo != null && !Camera_newGUI.instance.isShow) {
                PauseControler();
                mLockButton = true;
                PlayClick();
                buttonNo(this);
            }
        }

        if (GUI.Button(positionButtonContinue, texButtonContinue)) {//нажата кнопка "продолжить"
            if (!mLockButton && buttonYes != null && !Camera_newGUI.instance.isShow ) {
                PauseControler();
                mLockButton = true;
                PlayClick();
                buttonYes(this);
            }
        }

        if (tag == Tags.guiContinue) { //если это окно "продолжения"
            GUI.color = Color.white;     //отображаем число собранных Screw
            GUI.Label(positionScrew, texScrew);
            GUI.Label(positionLabelScew, string.Format("{0} / {1}", Screw.buffScrewCount, Screw.buffScrewAll), GUI.skin.label);
        }

        if (tag != Tags.guiFailed) {   //если это не окно "проигрыша"
            if (GUI.Button(positionReply, texReply) && !Camera_newGUI.instance.isShow && !mLockButton) { //отображаем кнопку "повторить"
                if (buttonCancel != null) {
                    PauseControler();
                    mLockButton = true;
                    PlayClick();
                    buttonCancel(this);
                }
            }
        }
        #endregion
        GUI.EndGroup();

        GUI.skin.label.fontSize = oldFontSize;//возвращаем размер фона по умочанию
        skin.box.normal.background = oldBackground;//Возвращаем фон по умолчанию
        GUI.skin = oldSkin; //Возвращаем skin

        GUI.matrix = matrix; //возвращаем матрицу
    }

    /// <summary>
    /// Отобразить блок в редакторе
    /// </summary>
    public void OnDrawGizmos() {
        Transform t = transform;
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(t.position, new Vector3(1, 1, 1));
    }
    #endregion

    #region music
    //отбработчик событий звука и музыки
    void PlayJingle() {
        ButtonSound.CheckAudio(soundJingle);
        if (soundJingle != null && soundJingle.audio != null && soundJingle.audio.enabled) {
            soundJingle.audio.Play(); //проиграть звук
        }
    }

    void PlayClick() {
        ButtonSound.CheckAudio(soundClick);
        if (soundClick != null && soundClick.audio != null && soundClick.audio.enabled) {
            soundClick.audio.Play();
        }
    }
    #endregion

    #region play/stop Around
    /// <summary>
    /// Блокировка контролера(пакамана)
    /// </summary>
    void LockControler() {
        GameObject c = GameObject.FindWithTag(Tags.controler);
        ControlerPac cp = c.GetComponent<ControlerPac>();
        cp.enabled = false;
    }

    /// <summary>
    /// Пауза контролера(пакамана)
    /// </summary>
    void PauseControler()
    {
        GameObject go = GameObject.FindWithTag(Tags.controler);
        go.SendMessage("WaitLittle");
    }
    #endregion

    GameObject soundJingle;
    GameObject soundClick;
}
