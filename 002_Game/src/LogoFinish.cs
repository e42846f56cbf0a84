using UnityEngine;

/// <summary>
/// Класс берет на себя роль конструктора, который необходим для загрузки и сразу переиднаправляет на другую сцену.
/// По истечении времени заставки выполняется затухание и загружается следующая сцена.
/// </summary>
[AddComponentMenu("Menu/Logo End")]
public class LogoFinish : MonoBehaviour {
    public string jumpToScene;
    public float menuTime = 5f;

    /// <summary>
    /// Отобразить блок в Editor-e unity
    /// </summary>
    void OnDrawGizmos() {
        Vector3 pos = transform.position;//получаем текущие сведения о обьекте
        Gizmos.color = Color.red;
        Gizmos.DrawLine(pos + Vector3.left * 0.5f, pos + Vector3.right * 0.5f);
        Gizmos.DrawLine(pos + Vector3.forward * 0.5f, pos + Vector3.back * 0.5f);
        Gizmos.DrawLine(pos + Vector3.down * 0.5f, pos + Vector3.up * 0.5f);
    }

    void Update() {
        //убавляем время
        menuTime = menuTime - Time.deltaTime;
        //Если время запуска по таймеру меньше нуля
        if (menuTime <= 0f) {
            //то находим обьект у которого тэг равен...
            Fade f = GameObject.FindWithTag(Tags.fadeOut).GetComponent<Fade>();
            f.eventStop = delegate(Fade f1)
            {
                //а затем загружаем сцену до которой доходим
                Application.LoadLevel(jumpToScene);
            };
            f.enabled = true;  //Разрешаем его
        }
    }
}
