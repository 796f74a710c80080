using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class VideoPlayerRefresh : MonoBehaviour {
	private Renderer targetRenderer;
	
	void Start () {
		targetRenderer = GetComponent<Renderer>();
		// Calls ELKFJIBCGMG by name every 0.1 s, so renaming it silently stops the refresh.
		InvokeRepeating("ELKFJIBCGMG", 0.0f, 0.1f);
		}
	private void ELKFJIBCGMG() {
		targetRenderer.UpdateGIMaterials();
	}
}
