using UnityEngine;

/// <summary>
/// Сохранение Screw, а также логикой открытия переходов уровней.
/// </summary>
[AddComponentMenu("GUI/Window Scew")]
public class WindowScew : MonoBehaviour {
    ///<summary>Следующий уровень</summary>
    public string nextSceneName = string.Empty;
    ///<summary>Последний уровень зоны, открывает следующий уровень</summary>
    public bool endLevel;
    ///<summary>Группа зон, которая будет выбрана в меню</summary>
    public int nextZongeGroup;

    public void SaveScrewStatus()
    {
        //Сохраняем количество Screw, если оно больше прежнего
        if (Screw.screwCount > mLastScewCount)
        {
            PlayerPrefs.SetString(mSceneName, string.Format(sceneKeyValue, Screw.screwAllScene, Screw.screwCount));
        }

        //Разбираем имя сцены и созраняем
        string sceneName = ZoneGroup.buttonUnlocked + mSceneName.Substring(0, 7);
        int scopeLevel = int.Parse(mSceneName.Substring(8, 1)) + 1;
        int oldScopeLevel = PlayerPrefs.GetInt(sceneName, 0);
        if (oldScopeLevel < scopeLevel)
        {
            PlayerPrefs.SetInt(sceneName, scopeLevel);
        }

        //Переход на новый уровень
        if (endLevel)
        {
            PlayerPrefs.SetInt(ZoneMover.lastZoneSelected, nextZongeGroup);

            //Разбираем имя сцены и созраняем
            string nlevel = ZoneGroup.buttonUnlocked + this.nextSceneName;
            int oldNLevel = PlayerPrefs.GetInt(nlevel, 0);
            if (oldNLevel < 1)
            {
                PlayerPrefs.SetInt(nlevel, 1);
            }
        }
    }

    public static int GetScrewStatus(string levelName)
    {
        string ones = PlayerPrefs.GetString(levelName);
        string[] onesSplit = ones.Split(new char[] { '-' });
        int onesScew = 0;
        if (onesSplit.Length > 1)
        {
            onesScew = int.Parse(onesSplit[1]);
        }

        return onesScew;
    }

    public static string[] GetScrewStatusAll(string levelName)
    {
        string ones = PlayerPrefs.GetString(levelName, string.Empty);
        return ones.Split(new char[] { '-' });
    }

    /// <summary>
    /// Отобразить блок в Editor-e unity
    /// </summary>
    void OnDrawGizmos() {
        Vector3 pos = transform.position;//получаем текущие сведения о обьекте
            
        //отображаем линни
        Gizmos.color = Color.red;
        Gizmos.DrawLine(pos + Vector3.left * 0.5f, pos + Vector3.right * 0.5f);
        Gizmos.DrawLine(pos + Vector3.up * 0.5f, pos + Vector3.down * 0.5f);
        Gizmos.DrawLine(pos + Vector3.forward * 0.5f, pos + Vector3.back * 0.5f);
    }

    void Awake() {
        tag = Tags.windowScrew;
    }

    void Start()
    {
        mSceneName = Application.loadedLevelName;
        mLastScewCount = GetScrewStatus(mSceneName);
    }

    string mSceneName;
    int mLastScewCount;

    readonly string sceneKeyValue = "{0}-{1}";
}
