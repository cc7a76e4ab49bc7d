/*
 * Empty component class; it declares nothing beyond its MonoBehaviour base.
 */
using UnityEngine;

public class TestGOFactory : MonoBehaviour {

}
