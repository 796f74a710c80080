using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class VideoPlayerRefresh : MonoBehaviour {
	private Renderer targetRenderer;
	
	void Start () {
		targetRenderer = GetComponent<Renderer>();
		// Calls UpdateGIMaterials by name every 0.1 s, so renaming it silently stops the refresh.
		InvokeRepeating("UpdateGIMaterials", 0.0f, 0.1f);
		}
	private void UpdateGIMaterials() {
		targetRenderer.UpdateGIMaterials();
	}
}
