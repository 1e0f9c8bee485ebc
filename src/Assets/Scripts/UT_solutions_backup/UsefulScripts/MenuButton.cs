/*
 * Runs an on-screen button. On start it spawns a label from menuTextObject that follows the
 * button, and it caches any SpriteRenderer. When willTouch is off, mouse enter, over and exit
 * events switch the text and sprite between normal and hover colours; with clickStyle, the hover
 * colour shows only while the mouse button is held over it. With actOnCollisions, a 2D trigger
 * from an object tagged Touch Cursor presses the button. isPressedDown holds the pressed state,
 * which GuiManager clears on restart.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
	
	public GameObject menuTextObject;
	public GameObject textObject;
	
	public string menuText;
	public Color normalColor;
	public Color hoverColor;
    public bool clickStyle;
    public bool isOver;
    public int buttonNum;
    public int textObjectNum;

    public AudioClip clickSound;

    public Color SpriteNormalColor;
    public Color SpriteHoverColor;
    public SpriteRenderer myRenderer;

    public bool isPressedDown;
	
	public bool willTouch;
	
	public bool actOnCollisions;
	
	public bool hasHit;
	public GameObject cursorObject;
	
	// Use this for initialization
	void Start () 
	{
		
		// The label prefab must carry GUIText and ObjectLabel components; its target is set to
		// this button's transform.
		textObject = (GameObject)Instantiate(menuTextObject, this.transform.position, this.transform.rotation);
		textObject.GetComponent<GUIText>().text = menuText;
		textObject.GetComponent<GUIText>().color = new Color(normalColor.r, normalColor.g, normalColor.b);
		textObject.GetComponent<ObjectLabel>().target = gameObject.transform;

        if (GetComponent<SpriteRenderer>())
        {
            myRenderer = GetComponent<SpriteRenderer>();
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(willTouch)
		{
			manageTouches();
		}

        // Every frame, a click-style button that is not pressed is redrawn in the normal colour,
        // so the hover colour lasts only while it is pressed.
        if (clickStyle && textObject != null && !isPressedDown)
        {
            textObject.GetComponent<GUIText>().color = new Color(normalColor.r, normalColor.g, normalColor.b);
        }

        if (isOver && Input.GetMouseButton(0))
        {
            if (clickStyle)
            {
                textObject.GetComponent<GUIText>().color = new Color(hoverColor.r, hoverColor.g, hoverColor.b);
                isPressedDown = true;
            }
            if (myRenderer != null)
            {
                myRenderer.color = SpriteHoverColor;
            }
        }
        // While cursorObject is null, a collision-driven button is reset to released every frame,
        // which overrides the trigger handler below.
        if (actOnCollisions && cursorObject == null)
        {
        	textObject.GetComponent<GUIText>().color = new Color(normalColor.r, normalColor.g, normalColor.b);
			isPressedDown = false;
        }
	}
	
	//event functions
    void OnMouseEnter()
    {
		if(!willTouch)
		{
            Debug.Log("is it fucking working?!");
            if (!clickStyle)
            {
                textObject.GetComponent<GUIText>().color = new Color(hoverColor.r, hoverColor.g, hoverColor.b);
            }
            isOver = true;
		}
    }
    void OnMouseOver()
    {
		if(!willTouch)
		{
            Debug.Log("is it fucking working?!");
            if (!clickStyle)
            {
                textObject.GetComponent<GUIText>().color = new Color(hoverColor.r, hoverColor.g, hoverColor.b);
                // Without clickStyle, hovering alone counts as pressed.
                isPressedDown = true;
            }
            isOver = true;
            if (myRenderer != null)
            {
                myRenderer.color = SpriteHoverColor;
            }
		}
    }
    void OnMouseExit()
    {
		if(!willTouch)
		{
            if (!clickStyle)
            {
                textObject.GetComponent<GUIText>().color = new Color(normalColor.r, normalColor.g, normalColor.b);
            }
            isOver = false;
			textObject.GetComponent<GUIText>().color = new Color(normalColor.r, normalColor.g, normalColor.b);
            isPressedDown = false;
            isOver = false;
            if (myRenderer != null)
            {
                myRenderer.color = SpriteNormalColor;
            }
		}
    }
	
	void OnTriggerEnter2D(Collider2D collision)
	{
		if(actOnCollisions)
		{
			// Any other trigger, or a second Touch Cursor entry while hasHit is set, releases the
			// button, so successive cursor entries toggle it.
			if ((collision.gameObject.tag == "Touch Cursor") && (!hasHit))
			{
				textObject.GetComponent<GUIText>().color = new Color(hoverColor.r, hoverColor.g, hoverColor.b);
            	isPressedDown = true;
				// The sprite changes colour only when a click sound is also assigned.
				if (clickSound != null && myRenderer != null)
            	{
                	myRenderer.color = SpriteHoverColor;
            	}
				hasHit = true;
			}
			else
			{
				hasHit = false;
				isPressedDown = false;
				textObject.GetComponent<GUIText>().color = new Color(normalColor.r, normalColor.g, normalColor.b);
				
			}
		}
	}
	
	void manageTouches()
	{
		
	}
}
