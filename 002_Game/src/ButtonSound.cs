using UnityEngine;

/// <summary>
/// Класс работает в дебаге И Релизе. Данный класс работает с кнопкой "звук".
/// В PlayerPrefs сохраняется флаг для вкл./выкл. звука.
/// </summary>
[AddComponentMenu("Menu/Button Sound")]
public class ButtonSound : Button { //Класс работает и в дебаге и в релизе
    public Texture2D mOffTexture; //Переменная необходимая там где звук отключен. Внешнее отображение кнопки

    private Texture2D mFirstTexture; //Текстура кнопки при включенном звуке

    public static readonly string prefSoundEnable = "soundEnable";

    public static void CheckAudio(GameObject g) {
        if (g.audio) { //Если у обьекта(тэга) есть audio-компонент
            bool b = PlayerPrefs.GetInt(prefSoundEnable, 1) == 1 ? true : false;//если звук включен - вернуть true иначе false
            g.audio.enabled = b;
        }
    }

    void Start() {
        Started();
        mClick = new eClick(EventClick);
        //получаем данную текстуру
        mFirstTexture = (Texture2D)renderer.material.mainTexture;
        //значение будет равнятся mFirstTexture - если звук включен, иначе mOffTexture
        renderer.material.mainTexture = PlayerPrefs.GetInt(prefSoundEnable, 1) == 1 ? mFirstTexture : mOffTexture;
    }

    private void EventClick() {
        //переменная которая возврашает 1 либо 0
        int soundEnable = PlayerPrefs.GetInt(prefSoundEnable, 1);
        //Есть так называемый параметр БЕЗ ОПЕРАТОРА(такой):
        //выражение                 выражение
        //     ?'ответ' если TRUE : если(FALSE)
        soundEnable = (soundEnable == 1) ? 0 : 1;
        //тут присваиваем текстуру, если ==(равно) 0 - присваеваем выключенную кнопку иначе mFirstTexture(меняем кнопку)
        renderer.material.mainTexture = soundEnable == 0 ? mOffTexture : mFirstTexture;
        //тут ставим статус звука(то есть 1 или 0 если звук отсудствует)
        PlayerPrefs.SetInt(prefSoundEnable, soundEnable);

        //применяем настройку ко всем кнопкам
        CheckSoundForAllButtons();
    }

    //данный метод применяет настройку звука ко всем кнопкам меню
    private void CheckSoundForAllButtons() {
        //преобразование массивов:
        //-object(все обьекты)
        //-найти обьекты типа Button
        //-преобразование в необходимый массив
        Button[] buttons = (Button[])FindObjectsOfType(typeof(Button));
        foreach (Button b in buttons) {
            //То есть для каждого обьекта меню применяется CheckAudio
            b.SoundCheck();
        }
    }
}
