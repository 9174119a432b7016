/*
 * On Start, snaps this object's world y to Etalon's while keeping x and z, then calls
 * UpdatePosNewStickers on pc if it is assigned.
 */
using UnityEngine;

public class UpdateWorldPos : MonoBehaviour
{

    [SerializeField]
    private Transform Etalon;

    [SerializeField]
    private PageController pc;

	void Start ()
    {
        Vector3 pos = transform.position;
        pos.y = Etalon.position.y;
        transform.position = pos;

        {
            if (pc)
            {
                pc.UpdatePosNewStickers();
            }
        }
	}
}
