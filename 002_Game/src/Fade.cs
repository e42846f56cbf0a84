using UnityEngine;

/// <summary>
/// Класс выполняет затухание или появление экрана за выбраный промежуток времени.
/// Плавное Появление/Исчезновение экрана в заданной течении времени или иные спец эффекты.
/// (метод "In" - появление экрана) и, (метод "Out" - затухание экрана)
/// Для реализации необходимо выбрать свой тег и присвоить ему этот скрипт.
/// Цвет картинки, shader или времени затухание, можно обьявить в редакторе Unity.
/// </summary>
[AddComponentMenu("GUI/Fade IN-OUT")]
public class Fade : MonoBehaviour {
    public enum FadeDirection {
        fadeIn,
        fadeOut
    };
    //---Шаблон функции обратного вызова---\\
    public delegate void FadeEvent(Fade f);

    public FadeEvent eventStart;
    public FadeEvent eventStop;
    public float time = 4.0f;
    public FadeDirection fadeDirection;
    public float offsetStartTime = 4.0f;    //Время задержки запуска

    public GUISkin skin;                    //для блокировки...
    public Texture2D color;                 //

    //-----переменные класса----\\
    private float mAlpha;
    private GUIContent mContent;
    private bool mStopOnlyOne;  //флаг который определяет то, что сработает fadeIn только один раз
    private AudioSource mGameMusic; //Игровая музыка

    /// <summary>
    /// Отобразить блок в Editor-e unity
    /// </summary>
    void OnDrawGizmos() {
        Transform t = transform;
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(t.position, new Vector3(1, 1, 1));
    }

    /// <summary>
    /// Отобразить элементы на экран
    /// </summary>
    void OnGUI() {
        GUISkin origSkin = GUI.skin;

        if(skin != null) {
            GUI.skin = skin;
        //то есть если skin - не равен null то все присваеваем и продолжаем
        } else {
            //иначе skin равен null(пустой) значит присваиваем
            skin = origSkin;
        }

        Color c = GUI.color;
        float origAlfa = c.a;

        //получаем ссылку на старый текстуру
        Texture2D b = skin.box.normal.background;
        //присваиваем новую текстуру
        skin.box.normal.background = color;

        GUI.depth = 0; //Думаю, что этот слой должен быть последним

        c.a = mAlpha;
        GUI.color = c;
        //Этот параметр иммет сильное влияние на остальные элементы
        GUI.Box(new Rect(-100, -100, Screen.width + 110, Screen.height + 110), mContent);
        //возвращаем старую текстуру
        skin.box.normal.background = b;
        //Возвращаем все на место
        c.a = origAlfa;
        //возвращаем на место GUI skin
        GUI.skin = origSkin;
        //возвращаем на место цвет
        GUI.color = c;
    }

    /// <summary>
    /// Инициализация закладки
    /// </summary>
    void Awake() {
        //Если FadeDirection == fadeIn то метка Tags.fade 
        //иначе если FadeDirection == fadeOut
        tag = fadeDirection == FadeDirection.fadeIn ? Tags.fade : Tags.fadeOut;
    }

    /// <summary>
    /// Имитирует unity инициализацию
    /// </summary>
    void Start() {
        //Выделение памяти для GUI элементов
        mContent = new GUIContent();
        mStopOnlyOne = true; //Разрешить однократный вызов функции fadeIn
        //Если функция обратного вызова существует то - вызываем её
        if(eventStart != null) {
            eventStart(this);
        }

        GameObject music = GameObject.FindWithTag(Tags.gameMusic);
        if (music != null)
        {
            mGameMusic = music.GetComponent<AudioSource>();
        }

        //Если FadeDirection == fadeIn то mAlpha = 1.0f
        //Иначе mAlpha = 0.0f
        if (fadeDirection == FadeDirection.fadeIn) {
            mAlpha = 1.0f;
            if (mGameMusic)
            {
                mGameMusic.volume = 0;
                if (mGameMusic.enabled)
                {
                    mGameMusic.Play();
                }
            }
        } else {
            mAlpha = 0.0f;
            if (mGameMusic)
            {
                mGameMusic.volume = 1;
            }
        }
    }

    /// <summary>
    /// Последовательная анимация
    /// </summary>
    void Update() {
        //Если время смещения старта больше 0
        if (offsetStartTime > 0) {
            //характеризует промежуток времени с момента диспетчизации
            offsetStartTime -= Time.deltaTime;
        } else {
            FadeMake();
        }
    }

    /// <summary>
    /// Функция обратного вызова при действиях
    /// </summary>
    void RelaceMe() {
        if (eventStop != null) {
            eventStop(this);
        }
        Destroy(gameObject); //Всякое действие изничтожает обьект для очистки памяти
    }

    /// <summary>
    /// Создание анимации
    /// </summary>
    void FadeMake() {
        //Если направление fadeIn
        if (fadeDirection == FadeDirection.fadeIn) {
            if (mAlpha > 0)
            {
                //изменение по формуле альфа-канала
                mAlpha -= Time.deltaTime / time;
            }
            else
            {
                //иначе завершаем и удаляем обьект
                RelaceMe();
            }
        //Иначе если направление fadeOut
        } else {
            if (mAlpha < 1)
            {
                //изменение по формуле альфа-канала
                mAlpha += Time.deltaTime / time;
            }
            else {
                mAlpha = 1.0f;

                //Если разрешено вызывать действия и функция обратного вызова не ноль
                //то - вызываем функцию обратного вызова и запрещаем данное действие
                if (mStopOnlyOne && eventStop != null) {
                    eventStop(this);
                    mStopOnlyOne = false;
                }
            }
        }

        if (mGameMusic)
        {
            mGameMusic.volume = 1 - mAlpha;
        }
    }
}
