using UnityEngine;

/// <summary>
/// Класс работает в дебаге И Релизе. Данный класс работает с кнопкой "музыка".
/// В PlayerPrefs сохраняется флаг для вкл./выкл. музыки.
/// </summary>
[AddComponentMenu("Menu/Button Music")]
public class ButtonMusic : Button {
    public Texture2D mOffTexture; //Переменная необходимая там где музыка отключена. Внешнее отображение кнопки

    private Texture2D mFirstTexture; //Текстура кнопки при включенной музыке

    public static readonly string prefMusicEnable = "musicEnable";

    public static void CheckAudio(GameObject g) {
        if (g.audio) {//если у обьекта есть audio-компонент
            bool b = PlayerPrefs.GetInt(prefMusicEnable, 1) == 1 ? true : false;//то включаем его согласно настройке музыки
            g.audio.enabled = b;
        }
    }

    void Start() {
        Started();
        mClick = new eClick(EventClick);//
        //получаем данную текстуру
        mFirstTexture = (Texture2D)renderer.material.mainTexture;
        //значение будет равнятся mFirstTexture - если музыка включена, иначе mOffTexture
        renderer.material.mainTexture = PlayerPrefs.GetInt(prefMusicEnable, 1) == 1 ? mFirstTexture : mOffTexture;
    }

    private void EventClick() {
        //переменная которая возврашает 1 либо 0
        int musicEnable = CheckPref();

        //тут присваиваем текстуру, если ==(равно) 0 - присваеваем выключенную кнопку иначе mFirstTexture(меняем кнопку)
        renderer.material.mainTexture = musicEnable == 0 ? mOffTexture : mFirstTexture;
        //тут ставим статус музыки(то есть 1 или 0 если музыка отсудствует)
        PlayerPrefs.SetInt(prefMusicEnable, musicEnable);

        //сообщаем камере о состоянии музыки
        CheckMusicGame(musicEnable == 1 ? true : false);
    }

    //Возвращает переключенное значение настройки музыки: 1 если было 0, иначе 0
    private int CheckPref() {
        int musicEnable = PlayerPrefs.GetInt(prefMusicEnable, 1);
        //Есть так называемый параметр БЕЗ ОПЕРАТОРА(такой):
        //выражение                 выражение
        //     ?'ответ' если TRUE : если(FALSE)
        musicEnable = (musicEnable == 0) ? 1 : 0;
        return musicEnable;
    }

    private void CheckMusicGame(bool res) {
        //Отправка в Camera, что музыка включена - то есть включаем ее в игре
        Camerra c = GameObject.FindWithTag("MainCamera").GetComponent<Camerra>();
        c.MusicCheck(res);
    }

}
