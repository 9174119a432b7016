/*
 * Rebuilds the friends list panel. Every FriendButton under Content goes back to the pool. Then,
 * when isShowMe is set, one pooled button becomes the player's own entry, with their progress and
 * the player background sprite.
 */
using UnityEngine;
using UnityEngine.UI;


public class FriendsFacebook : MonoBehaviour
{
    [SerializeField] private Sprite PlayerPrefabButton;
    [SerializeField] private Sprite FriendPrefabButton;
    [SerializeField] private Transform Content;
    private const float START_OFFSET = 1500f;

    public void Init(bool allFriends = true, bool isShowMe = true)
    {
        foreach (var button in Content.GetComponentsInChildren<FriendButton>())
        {
            Pool.Instance.ReturnToPool(button, true);
        }

        FriendButton tempButton;

        if (isShowMe)
        {
            tempButton = Pool.Instance.GetFriendButton();
            tempButton.transform.SetParent(Content, false);
            tempButton.SetProgressF(GameManager.Instance.MyProgress);
            tempButton.IsMy = true;
            tempButton.gameObject.SetActive(true);
            tempButton.BG.sprite = PlayerPrefabButton;
        }

        // Each call lowers Content by a further 1500 units from its current position, not from a
        // fixed starting point.
        var pos = Content.transform.localPosition;
        pos.y -= START_OFFSET;
        Content.transform.localPosition = pos;
    }

}
