/*
 * Handles a tappable sticker pack. A tap brings the pack to the front, plays a grab sound and
 * flies it to the screen center. When the flight ends, it opens the new-stickers popup for its
 * pack type and hides itself.
 */
using Google2u;
using System.Collections;
using UnityEngine;

public class PacketStickers : MonoBehaviour
{
    [SerializeField]
    private TypeStickers.rowIds TypeSticker;
    [SerializeField]
    private MoveObject Object;

    private const float TIME_ANIMATE = 0.2f;

    private IEnumerator CoroutineSelfDisable()
    {
        Object.InitMove(transform.position, GameManager.Instance.CenterPoint.position, TIME_ANIMATE);
        // Waits out the flight so the popup appears as the move ends.
        yield return new WaitForSeconds(TIME_ANIMATE);
        GameManager.Instance.ShowNewStickersPopup(TypeSticker);
        gameObject.SetActive(false);
    }

    public void ClickPacket()
    {
        transform.SetAsLastSibling();
        // A second tap during the flight restarts it, so the pack opens once.
        StopCoroutine("CoroutineSelfDisable");
        StartCoroutine("CoroutineSelfDisable");
        SoundManager.Instance.PlayGrabStickerPack(1f);
    }
}
