/*
 * Every 0.2 seconds, checks the screen size and switches the assigned CanvasScaler to
 * scale-with-screen-size below 800x600, or to constant pixel size otherwise. It writes the scaler
 * only when that small/large state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckWindowSize : MonoBehaviour {
	public CanvasScaler scaler;
	private bool isSmall;
	private bool wasSmall;
	
	private void Start () {
		InvokeRepeating("CheckSize", 0, 0.2f);
	}
	
	private void CheckSize () {
		if (Screen.width < 800 || Screen.height < 600)
		{
			isSmall = true;
		}
		else
		{
			isSmall = false;
		}
		
		ApplyScaleMode();
	}
	
	private void ApplyScaleMode() {
		// wasSmall starts false, so if the first check finds a large screen, nothing is written
		// and the scaler keeps its existing mode.
		if (isSmall == wasSmall) { return; }
		
		if (isSmall)
		{
			UseScaleWithScreenSize();
		}
		else
		{
			UseConstantPixelSize();
		}
		
		wasSmall = isSmall;
	}

	private void UseConstantPixelSize()
	{
		scaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
	}

	private void UseScaleWithScreenSize()
	{
		scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
	}
}
