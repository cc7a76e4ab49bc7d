/*
 * Test harness: pressing U starts a one-second delay, and each completion restarts it and sets the
 * timer enabled, so it repeats indefinitely.
 */
using UnityEngine;

public class TestDelay : MonoBehaviour {

    private TimeDelayPlayer _delay;

    void Awake() {
        _delay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(delegate() { DelayComplete(); }, this.gameObject);

    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.U)) {
            _delay.StartDelay(1f);
        }
    }

    private void DelayComplete() {
        _delay.StartDelay(1f);
        _delay.enabled = true;
    }

}
