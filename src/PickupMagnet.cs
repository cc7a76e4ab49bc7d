/*
 * Draws magnet pickups of one type toward this object's transform. It listens for the global
 * picked-up message and ignores pickups of any other type. It passes its camera along so the
 * pickup can find where this object appears on screen.
 */
using UnityEngine;

public class PickupMagnet : MonoBehaviour
{
    [SerializeField] Camera _cam;
    Transform transform;
    [SerializeField] PickUpType _type = PickUpType.Coin;

    void Awake()
    {
        Messenger<PickupMagnetObj, PickUpType>.AddListener(Messages.MAGNET_ITEM_PICKED_UP, OnItemPicked);
        transform = base.transform;
    }

    void OnDestroy()
    {
        Messenger<PickupMagnetObj, PickUpType>.RemoveListener(Messages.MAGNET_ITEM_PICKED_UP, OnItemPicked);
    }

    void OnItemPicked(PickupMagnetObj pu, PickUpType pType)
    {
        if( _type == pType )
        {
            // This camera is used to map the target's position to screen space.
            pu.GotoTransform(_cam, transform);
        }
    }
}
