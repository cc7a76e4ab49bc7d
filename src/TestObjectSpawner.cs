/*
 * Empty MonoBehaviour; it has no fields, methods or callbacks of its own.
 */
using UnityEngine;

public class TestObjectSpawner : MonoBehaviour {

}
