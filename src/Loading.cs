using UnityEngine;

/// <summary>
/// LoadScene opens the loading scene; its Loading component then loads the target scene
/// asynchronously and keeps the progress (0 to 1) in value for LoadingBar.
/// </summary>
public class Loading : MonoBehaviour {
	static string target;
	public float value;
	AsyncOperation operation;

	public static void LoadScene (string scene, string loadingScene) {
		target = scene;
		Application.LoadLevel (loadingScene);
	}

	void Start () {
		if (!string.IsNullOrEmpty (target)) {
			operation = Application.LoadLevelAsync (target);
		}
	}

	void Update () {
		if (operation != null) {
			value = operation.isDone ? 1 : operation.progress;
		}
	}
}
