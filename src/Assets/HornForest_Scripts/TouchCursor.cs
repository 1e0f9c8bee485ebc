/*
 * Moves a cursor object to follow one screen touch so it can press menu buttons. Trigger overlaps
 * with objects tagged "Text Button" recolour the button's text and set its MenuButton pressed
 * state.
 */
using UnityEngine;

public class TouchCursor : MonoBehaviour {

	public Touch myTouch;
	public int touchIndex;
	public AudioClip sound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The depth of 10 only places the projected point in front of the camera. Its z is then
		// replaced by the near clip plane, so only x and y carry over.
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(myTouch.position.x, myTouch.position.y, 10));
		transform.position = new Vector3 (pos.x, pos.y,Camera.main.nearClipPlane );

		if ( !GetComponent<CircleCollider2D>().isActiveAndEnabled )
		{
			GetComponent<CircleCollider2D>().enabled = true;
			GetComponent<SpriteRenderer>().enabled = true;
		}
		
		// The index check removes a cursor whose touch no longer exists. For example, touchIndex 1
		// with only one touch left gives 1 >= 1, so the cursor is destroyed.
		if (myTouch.phase == TouchPhase.Ended || touchIndex >= Input.touches.Length) 
		{
			Destroy (gameObject);
		}


	}

	void OnTriggerEnter2D(Collider2D collision)
	{

		if (collision.gameObject.tag == "Text Button")
		{
			// Only the RGB channels of hoverColor are copied, because this Color constructor sets
			// alpha to 1.
			collision.GetComponent<MenuButton>().textObject.GetComponent<GUIText>().color = new Color(collision.GetComponent<MenuButton>().hoverColor.r, collision.GetComponent<MenuButton>().hoverColor.g, collision.GetComponent<MenuButton>().hoverColor.b);
			collision.GetComponent<MenuButton>().isPressedDown = true;
			collision.GetComponent<MenuButton>().cursorObject = this.gameObject;
		}
		
	}

	void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Text Button")
		{
			collision.GetComponent<MenuButton>().textObject.GetComponent<GUIText>().color = new Color(collision.GetComponent<MenuButton>().normalColor.r, collision.GetComponent<MenuButton>().normalColor.g, collision.GetComponent<MenuButton>().normalColor.b);
			collision.GetComponent<MenuButton>().isPressedDown = false;
		}
	}
			            

}
