using UnityEngine;

public class LoadMenuOnPlay : MonoBehaviour {
}
