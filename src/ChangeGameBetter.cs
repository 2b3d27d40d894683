/*
 * Starts a full garbage collection every 10 seconds, the first one 10 seconds after Start.
 */
using UnityEngine;

public class ChangeGameBetter : MonoBehaviour {

    private int _myGCInvokeTime = 10;

	// Use this for initialization
	void Start () {
        InvokeRepeating("GCInvokeMethod", this._myGCInvokeTime, this._myGCInvokeTime); // 使用此方法来定时调用，定时垃圾回收
	}

    private void GCInvokeMethod() {
        System.GC.Collect();
    }
}
