using UnityEngine;

/// <summary>
/// Часть контроллера вкладки: точки полёта пакетов
/// </summary>
public partial class HomeTabButtons
{
  /// <summary>
  /// A pack flies from the bottom line (downY) to a scattered point between PointTopMin and
  /// PointTopMax, both at a random x between the Free and Rare pack templates.
  /// </summary>
  private void GenerateStartEndPositionForPackets(out Vector3 start, out Vector3 end)
  {
    float minX = Mathf.Min(minMaxX.x, minMaxX.y);
    float maxX = Mathf.Max(minMaxX.x, minMaxX.y);
    start = new Vector3(Random.Range(minX, maxX), downY, startFreePacket.z);
    end = new Vector3(Random.Range(minX, maxX), Random.Range(topMinMaxY.x, topMinMaxY.y), startFreePacket.z);
  }
}
