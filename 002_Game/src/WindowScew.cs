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
        string unlockKey = ZoneGroup.buttonUnlocked + mSceneName.Substring(0, 7);
        int scopeLevel = int.Parse(mSceneName.Substring(8, 1)) + 1;
        int oldScopeLevel = PlayerPrefs.GetInt(unlockKey, 0);
        if (oldScopeLevel < scopeLevel)
        {
            PlayerPrefs.SetInt(unlockKey, scopeLevel);
        }

        //Переход на новый уровень
        if (endLevel)
        {
            PlayerPrefs.SetInt(ZoneMover.lastZoneSelected, nextZongeGroup);

            //Разбираем имя сцены и созраняем
            string nextUnlockKey = ZoneGroup.buttonUnlocked + this.nextSceneName;
            int oldNLevel = PlayerPrefs.GetInt(nextUnlockKey, 0);
            if (oldNLevel < 1)
            {
                PlayerPrefs.SetInt(nextUnlockKey, 1);
            }
        }
    }

    public static int GetScrewStatus(string levelName)
    {
        string status = PlayerPrefs.GetString(levelName);
        string[] statusParts = status.Split(new char[] { '-' });
        int screws = 0;
        if (statusParts.Length > 1)
        {
            screws = int.Parse(statusParts[1]);
        }

        return screws;
    }

    public static string[] GetScrewStatusAll(string levelName)
    {
        string status = PlayerPrefs.GetString(levelName, string.Empty);
        return status.Split(new char[] { '-' });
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
