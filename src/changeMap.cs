using UnityEngine;

[System.Serializable]
public class changeMap : MonoBehaviour {
	[System.NonSerialized]
	public static int ordinal = 0;
	public Camera cameraMapa;

	// Use this for initialization
	public virtual void Start () {
		goChangeMap();
	}
	
	// troca de camera a cada click do mouse
	public virtual void OnMouseDown () {
		// ordinal is static, so every changeMap shares it and it keeps its value across scene
		// loads in the same run.
		ordinal++;
			// Cycles 0, 1, 2, then back to 0.
			if(ordinal > 2) ordinal = 0;
		Debug.Log("camera ordinal " + ordinal);
		goChangeMap();
	}

	// função que define como é a camera (depende do ordinal)
	public virtual void goChangeMap () {
		switch (ordinal){
			case 0:			// camera 1
				cameraMapa.enabled = true;
				// Modes 0 and 1 need a CameraSmoothFollow on cameraMapa.
				cameraMapa.GetComponent<CameraSmoothFollow>().distance = 0;
				break;		
			case 1:			// camera 2
				cameraMapa.enabled = true;
				cameraMapa.GetComponent<CameraSmoothFollow>().distance = 1;
				break;		
			case 2:			// camera 3
				// Mode 2 only disables the camera, so modes 0 and 1 must enable it again.
				cameraMapa.enabled = false;
				break;
		}
	}
}
