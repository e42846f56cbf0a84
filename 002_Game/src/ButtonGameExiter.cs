using UnityEngine;

/// <summary>
/// Кнопка выхода из игры, показывает окно подтверждения выхода
/// </summary>
[AddComponentMenu("Menu/Button Exit Games")]
public class ButtonGameExiter : Button {
    public Rect position;

    public Rect positionImage;
    public Rect positionButtonExit;
    public Rect positionButtonContinue;
    public Rect positionQGame;

    public Texture2D texBacground;//текстура окна
    public Texture2D texButtonExit;//текстура кнопки выхода
    public Texture2D texButtonContinue;//текстура кнопки продолжения
    public Texture2D texImage;//текстура "ICO-a"

    public string nameQGame;//Имя игры

    public GUISkin skin;//Необходимо как оболочка интерфейса

    //-----Переменные класса-----\\
    private bool mLockGui;                   //разрешение на отображение элементов
    private Matrix4x4 mMatrix;               //матрица разрешения
    private GUIContent mEmptyContent;        //необходимо для блокировки под слоем GUI

    void Start() {
        Started();
        mClick = new eClick(ClickEvent); //Регистрация событий
        mButtonDown = new eClick(ButtonDownEvent);//Регистрация событий
        mKey = true; //Регистрация событий
        mLockGui = true; //запрет отображения элементов
        mMatrix = GarvalixGUI.GetMyResolution();//Получаем матрицу
        mEmptyContent = new GUIContent(); // выделяем память в GUI

        //Вызов менеджер языков
        string name = Quantized.Game.SingleDontDestroy<Quantized.Game.Languages.LanguageManager>.instance.FindText(base.name, Application.systemLanguage);
        nameQGame = name == null ? nameQGame : name;
    }

    private void ClickEvent() {
        mLocked = true;
    }

    private void ButtonDownEvent() {
        mLockGui = false;
    }

    void OnGUI() {
        if (mLockGui) {
            return;//Если запрещено отображать элементы UI то заканчиваем функцию
        }

        GUISkin oldSkin = GUI.skin;//Сохраняем старый basic нашего GUI
        Matrix4x4 oldMatrix = GUI.matrix;//Сохраняем старую матрицу
        //Делаем копию старого фона
        Texture2D skinBackgroundLast = skin.box.normal.background;
        //присваиваем им новый фон
        skin.box.normal.background = texBacground;
        //Присваиваем новый basic
        GUI.skin = skin;
        //Присваиваем матрицу разрешения
        GUI.matrix = mMatrix;

        GUI.skin.label.fontSize = 22;   //изменяем размер шрифта

        GUI.depth = 19; //очень большой слой, но при этом не охвативающий

        GUI.Box(position, mEmptyContent);//все что находится под слоем удерживаем полюбому

        GUI.BeginGroup(position);
        GUI.Label(positionImage, texImage);//Выводим логотип
        GUI.Label(positionQGame, nameQGame);//Выводим имя

        if (GUI.Button(positionButtonExit, texButtonExit)) {
            Fade f = GameObject.FindWithTag(Tags.fadeOut).GetComponent<Fade>();//Ищем обьект fadeOut
            f.eventStop = delegate(Fade f1)
            {
                Application.Quit(); //Выходим из игры
            };
            f.enabled = true;  //Разрешаем его
        }

        if (GUI.Button(positionButtonContinue, texButtonContinue)) { //если нажата кнопка продолжения то
            mLockGui = true;   //блокируем GUI элементы, 
            mLocked = false;   //Разблокируем кнопки на элементе
        }
        GUI.EndGroup();

        skin.box.normal.background = skinBackgroundLast;//возвращаем текстуру по умолчанию
        GUI.skin = oldSkin;//Возвращаем oldSkin
        GUI.matrix = oldMatrix;//Возвращаем старую матрицу
    }
}
