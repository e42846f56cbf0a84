using UnityEngine;

/// <summary>
/// Вспомогательный класс для GUI элементов, который отвечает за матрицу экрана.
/// Необходим для одинакового отображения кнопок и т.д. на любом устройстве
/// Например: графический планшет Galaxi SII
/// Вызывать этот класс - необходимо перед вызовом GUI.Button и т.д.
/// Также когда происходит вызов класса для матрицы передавать новую матрицу в
/// текущее GUI.matrix
/// </summary>
public class GarvalixGUI {
    /// <summary>
    /// Высчитанное значение матрицы экрана.
    /// По умолчанию это стандартная высота экрана
    /// </summary>
    public static readonly float screenWidth = 800;    //Ширина экрана высчитываем
    public static readonly float screenHeight = 480;   //Высота экрана высчитываем

    /// <summary>
    /// Метод расчитывает матрицу самого экрана, и возвращает матрицу для правильного подсчета текстур
    /// </summary>
    /// <returns>возвращает готовую матрицу для отображения текстур на любом устройстве</returns>
    public static Matrix4x4 GetMyResolution() {
        float resW = Screen.width / screenWidth;
        float resH = Screen.height / screenHeight;

        float center = Screen.width > Screen.height ? resW : resH;
        Vector3 apply = new Vector3(center, center, 1);

        return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, apply);
    }
}
