using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class ObjectLabel : MonoBehaviour
{

	public Transform target;  // Object that this label should follow
	public Vector3 offset = Vector3.up;	// Units in world space to offset; 1 unit above object by default
	public bool clampToScreen = false;  // If true, label will be visible even if object is off screen
	public float clampBorderSize = 0.05f;  // How much viewport space to leave at the borders when a label is being clamped
	public bool useMainCamera = true;   // Use the camera tagged MainCamera
	public Camera cameraToUse;   // Only use this if useMainCamera is false
	public float life = 3;
	public float offsetMod;
	
	private Camera cam;
	private Transform thisTransform;
	private Transform camTransform;
	public bool willKillSelf = false;
	public bool willMoveUp;
	public Vector3 moveMod = new Vector3(0, 1, 0);
	public bool TrackSheep = false;
	public bool TrackTokens = false;
	public bool TrackLevelNum = false;
	public bool TrackHealthBonus = false;
	public bool TrackTimeBonus = false;
	public bool TrackSkip = false;
	public bool ChangeColor = false;
	public Color[] Colors;
	public int ColorIndex = 0;
	public bool dontChangeColor = false;
	public bool cutTextSize = false;

	void Start()
	{
		thisTransform = transform;

		// Use the main camera tagged MainCamera if specified
		// Otherwise, use the camera specified in the inspector
		if (useMainCamera)
			cam = Camera.main;
		else
			cam = cameraToUse;

		camTransform = cam.transform;

		if (willKillSelf == true)
			Invoke("KillSelf", life);

		if (cutTextSize)
			GetComponent<GUIText> ().fontSize = GetComponent<GUIText> ().fontSize / 2;
		
		if (ChangeColor)
			InvokeRepeating ("ChangeTextColor", 0.1f, 0.1f);

	}
	
	void Update()
	{
		if (target != null && target.gameObject.tag == "Move Button")
		{
			GetComponent<GUIText>().color = Color.black;
		}

		// If clampToScreen is true, label will be visible
		// even if the target is off screen
		if (clampToScreen)
		{
			Vector3 relativePosition = camTransform.InverseTransformPoint(target.position);
			relativePosition.z = Mathf.Max(relativePosition.z, 1.0f);
			thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition + offset));
						thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f - clampBorderSize),
			                                     Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f - clampBorderSize),
			                                     thisTransform.position.z);
		}
		else
		{
			thisTransform.position = cam.WorldToViewportPoint(target.position + offset);
			if (willMoveUp)
				offset.y += offsetMod * Time.deltaTime;
		}
		
	}

	public void KillSelf()
	{
		Destroy (this.gameObject);
	}

	private void ChangeTextColor()
	{
		if (ColorIndex < Colors.Length)
			++ColorIndex;
		if (ColorIndex == Colors.Length)
			ColorIndex = 0;
		GetComponent<GUIText> ().color = Colors[ColorIndex];
	}
	

}
