/*
 * An empty component that only requires a Hitable_Obj on the same object.
 */
using UnityEngine;

[RequireComponent (typeof(Hitable_Obj))]
public class Hitable_ObjCheckDir : MonoBehaviour
{
}
