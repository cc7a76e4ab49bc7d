using UnityEngine;

public class NetworkTest : MonoBehaviour {
  public void Start () {
  }
  private void Connect() {
  }
}
