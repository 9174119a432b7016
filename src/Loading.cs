using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Класс анимации загрузки
/// </summary>
public class Loading : MonoBehaviour
{
  /// <summary>
  /// Текст который анимируется
  /// </summary>
  [SerializeField]
  private Text updatingText;

  [SerializeField]
  private bool IsLoadGame;
  /// <summary>
  /// Шаблон вывода текста
  /// </summary>
  [SerializeField]
  private string templateText = "Loading {0}";
  /// <summary>
  /// Название уровня для загрузки
  /// </summary>
  [SerializeField]
  private string SceneName = "Game";
  /// <summary>
  /// Возможные точки после текста
  /// </summary>
  private readonly string[] Points = new string[] { string.Empty, ".", "..", "..." };
  /// <summary>
  /// Количество точек
  /// </summary>
  private const int COUNT_POINT = 4;
  /// <summary>
  /// Текущая точка
  /// </summary>
  private int currentPoint = 0;
  /// <summary>
  /// Текущее время спустя прошлый update
  /// </summary>
  private float time = 0;

  #region Unity metods
  /// <summary>
  /// Инициализация и запуск следущей сцены
  /// </summary>
  private void Start()
  {
      // Shows the first frame right away so the text is not blank until the first tick.
      updatingText.text = string.Format(templateText, Points[currentPoint]);
      if (IsLoadGame)
      {
          // Loading runs in the background while Update keeps animating the dots.
          SceneManager.LoadSceneAsync(SceneName);
      }
  }
  /// <summary>
  /// Движение по точкам
  /// </summary>
  private void Update()
  {
    time += Time.deltaTime;
    // A new dot state every half second, cycling empty, one, two, three dots, so one full cycle
    // takes 2 seconds.
    if (time >= 0.5f)
    {
      time = 0;
      currentPoint++;
      // COUNT_POINT must equal the length of Points or the index goes out of range.
      if (currentPoint >= COUNT_POINT)
        currentPoint = 0;
      updatingText.text = string.Format(templateText, Points[currentPoint]);
    }
  }
  #endregion
}
