using UnityEngine;

/// <summary>
/// Opens a scene after a transition: a runner object waits the given seconds, then loads it.
/// A second call while waiting changes the target and restarts the wait.
/// </summary>
public class ChangeScene : MonoBehaviour {
	static ChangeScene runner;
	string scene;

	public static void StartChange (string scene, float time) {
		if (runner == null) {
			runner = new GameObject ("ChangeScene").AddComponent<ChangeScene> ();
		}
		runner.scene = scene;
		runner.CancelInvoke ();
		runner.Invoke ("Change", time);
	}

	void Change () {
		Application.LoadLevel (scene);
	}
}
