/*
 * Replays the animation each time the sibling ItemBag gives an item; on enable it snaps the clip
 * to its first frame and stops it, so the bag starts at rest.
 */
using UnityEngine;

[RequireComponent(typeof(ItemBag))]
public class ItemBagAnimation : MonoBehaviour
{
  public Animation _anim;

  private void Awake()
  {
    GetComponent<ItemBag>().OnItemGiven += PlayAnim;
  }

  private void OnDestroy()
  {
    GetComponent<ItemBag>().OnItemGiven -= PlayAnim;
  }

  private void OnEnable()
  {
    _anim.gameObject.SampleAnimation(_anim.clip, 0);
    _anim.Stop();
  }

  private void PlayAnim()
  {
    _anim.Rewind();
    _anim.Play();
  }
}
