/*
 * Turns a named scene object with a PackedSprite into a mouse-driven button. Initialize must run
 * first: it finds the object, caches its sprite and transform, and projects the sprite's corners
 * to screen space to build the hit rectangle, padding it for three specific names. OnGUI then
 * polls the mouse on each call, moving ButtonState from ENABLED to PRESSED on a press inside the
 * rectangle and back on release, and raises the events carrying the group index. Setting
 * ButtonState also chooses which sprite frame is shown.
 */
using UnityEngine;
using System;
#pragma warning disable 168

public class ButtonArgs{
	public int groupIndex;
	public ButtonArgs(int groupIndex){
		this.groupIndex = groupIndex;
	}
}

public class Button {

    public delegate void ButtonPressed(ButtonArgs args);
    public delegate void ButtonReleased(ButtonArgs args);
    public event ButtonPressed OnButtonPressed;
    public event ButtonReleased OnButtonReleased;
    
    public PackedSprite buttonSprite;
    public GameObject buttonGameObject;
    Vector2 centre_Vector;
    Vector2 length_Vector;
	
    string ButtonGameObjectName;
	
    Transform buttonTransform;
	
    Rect buttonNormalRect;
	
    float circle_Radius;
	
    /// <summary>
    /// Stays -1 when the one-argument constructor is used, and is passed unchanged to handlers in
    /// every ButtonArgs.
    /// </summary>
    int groupIndex = -1;
	
    ButtonState buttonState;

    public Button(string name)
    {
        ButtonGameObjectName = name;
    }

    public Button(string name,int groupIndex){
        ButtonGameObjectName = name;
        this.groupIndex = groupIndex;
    }
	
	public ButtonState ButtonState{
		
		get{return buttonState;}
		
		// ENABLED shows frame 0 and DISABLED shows frame 3 of animation 0, each paused there;
		// PRESSED changes no frame. Needs Initialize to have run so buttonSprite is set.
		set{
			buttonState = value;
			if(buttonState == ButtonState.ENABLED){
				buttonSprite.PlayAnim(0,0);
				buttonSprite.PauseAnim();
			}
			else if(buttonState == ButtonState.DISABLED){
				buttonSprite.PlayAnim(0,3);
				buttonSprite.PauseAnim();
			}
		}
	}
	
	
	public void Initialize(){
		// GameObject.Find yields null when no active object has this name, which is turned into an
		// exception here.
		buttonGameObject = GameObject.Find(ButtonGameObjectName);
		if(buttonGameObject == null){
			
			throw new Exception(string.Format("No Gameobject with name {0} found", ButtonGameObjectName));
		}
		buttonSprite = buttonGameObject.GetComponent<PackedSprite>();
        buttonTransform = buttonGameObject.GetComponent<Transform>();
		
        // The transform position is one corner and position plus sprite size is the other; both
        // are projected to screen pixels.
        Vector3 upLeftCorner = Camera.main.WorldToScreenPoint(buttonTransform.position);
		
		Vector3 downRightCorner;
		if(ButtonGameObjectName == "SpinButton"){
			
			// SpinButton's far corner is pushed 100 world units out on x and y, e.g. position
			// (0,0) with a 200x100 sprite gives (300,200).
			downRightCorner = Camera.main.WorldToScreenPoint(new Vector3(buttonTransform.position.x + buttonSprite.width + 100,
			                                                                        buttonTransform.position.y + buttonSprite.height + 100, 
			                                                                        buttonTransform.position.z));	
		}
		else if(ButtonGameObjectName == "PaysBtn"){
			// PaysBtn adds 50 units to the right and moves the origin 50 units left and down, but
			// leaves the far y unpadded.
			downRightCorner = Camera.main.WorldToScreenPoint(new Vector3(buttonTransform.position.x + buttonSprite.width + 50,
			                                                                        buttonTransform.position.y + buttonSprite.height,
			                                                                        buttonTransform.position.z));
			
			upLeftCorner = Camera.main.WorldToScreenPoint(new Vector3(buttonTransform.position.x - 50,
			                                                          buttonTransform.position.y - 50,
			                                                          buttonTransform.position.z));
			
		}
		else if(ButtonGameObjectName == "CloseButton"){
			downRightCorner = Camera.main.WorldToScreenPoint(new Vector3(buttonTransform.position.x + buttonSprite.width + 50,
			                                                                        buttonTransform.position.y + buttonSprite.height,
			                                                                        buttonTransform.position.z));
			
			upLeftCorner = Camera.main.WorldToScreenPoint(new Vector3(buttonTransform.position.x - 50,
			                                                          buttonTransform.position.y - 50,
			                                                          buttonTransform.position.z));
		}
		else{
			downRightCorner = Camera.main.WorldToScreenPoint(new Vector3(buttonTransform.position.x + buttonSprite.width,
			                                                                        buttonTransform.position.y + buttonSprite.height, 
			                                                                        buttonTransform.position.z));
		}
		
		// Mathf.Abs keeps width and height positive whichever way the projection orders the two
		// corners.
		buttonNormalRect = new Rect(upLeftCorner.x,
		                            upLeftCorner.y,
		                            Mathf.Abs(downRightCorner.x - upLeftCorner.x),
		                            Mathf.Abs(downRightCorner.y - upLeftCorner.y));
		
		
		// Only SpinButton gets a centre and radius; the radius is half the rect width, so 300
		// pixels wide gives 150.
		if(ButtonGameObjectName == "SpinButton"){
			centre_Vector = new Vector2(upLeftCorner.x + buttonNormalRect.width/2,
			                            upLeftCorner.y + buttonNormalRect.height/2);
			
			circle_Radius = Mathf.Abs(downRightCorner.x - upLeftCorner.x)/2;
		}
	}
	
	bool IsClickOnAlpha(Vector2 mousePos){
		bool keyPressed = false;
		
		// Mouse pixels go to world space, and the offset from the transform is truncated to ints
		// and used directly as a texture pixel index; only a fully opaque pixel, alpha exactly 1,
		// counts as a hit.
		Vector3 clickPoint = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x,mousePos.y,0));
		
		Vector3 pixelCoordinates = new Vector3((int)(clickPoint.x - buttonTransform.position.x),(int)(clickPoint.y - buttonTransform.position.y));
		
		Texture2D theTexture = (Texture2D)buttonSprite.renderer.material.mainTexture;
		
		Color pixelColor = theTexture.GetPixel((int)pixelCoordinates.x,(int)pixelCoordinates.y);
		
		Debug.Log("texture height->"+theTexture.height+";width->"+theTexture.width);
		
		Debug.Log("alpha value->"+pixelColor.a+"at->"+pixelCoordinates);
		
		if(pixelColor.a == 1){return true;}
		
		return keyPressed;
	}
	
	/// <summary>
	/// A press inside the rect while ENABLED moves the button to PRESSED. A release inside the
	/// rect raises the release event; a release outside returns it to ENABLED without it.
	/// </summary>
	public void OnGUI(){
		// Input.mousePosition is a Vector3 in screen pixels; the assignment drops z.
		Vector2 nguiMousePosition = Input.mousePosition;
		
		length_Vector = centre_Vector - nguiMousePosition;

		// Both name branches do the same: play the down frames, raise the press event, then set
		// PRESSED, so a handler still reads ENABLED during the event.
		if(this.ButtonState == ButtonState.ENABLED
			&& buttonNormalRect.Contains(nguiMousePosition) 
			&& Input.GetMouseButtonDown(0)
		){
			
			if(ButtonGameObjectName == "SpinButton"){
				PlayAnim_MouseDown();
				if(OnButtonPressed != null) {OnButtonPressed(new ButtonArgs(groupIndex));}
				this.ButtonState = ButtonState.PRESSED;
			}
			else if(ButtonGameObjectName != "SpinButton"){
				
				PlayAnim_MouseDown();
				
				if(OnButtonPressed != null) {
					OnButtonPressed(new ButtonArgs(groupIndex));}
				this.ButtonState = ButtonState.PRESSED;
			}
		}
		
		
		// The state is set to ENABLED after the release handler returns, so a state a handler sets
		// here is overwritten.
		if(this.ButtonState == ButtonState.PRESSED
			&& buttonNormalRect.Contains(nguiMousePosition) 
			&& Input.GetMouseButtonUp(0)){
			if(ButtonGameObjectName == "SpinButton"){
				PlayAnim_MouseRelease();
				if(OnButtonReleased != null) {OnButtonReleased(new ButtonArgs(groupIndex));}
				this.ButtonState = ButtonState.ENABLED;
			}
			else if(ButtonGameObjectName != "SpinButton"){
				
				PlayAnim_MouseRelease();
				if(OnButtonReleased != null) {
					OnButtonReleased(new ButtonArgs(groupIndex));}
				this.ButtonState = ButtonState.ENABLED;
			}
		}
		else if(this.ButtonState == ButtonState.PRESSED && Input.GetMouseButtonUp(0)){
			this.ButtonState = ButtonState.ENABLED;
		}

	}
	
	/// <summary>
	/// Starts animation 0 at frame 2, then calls reverse playback from that same frame.
	/// </summary>
	void PlayAnim_MouseDown(){
		buttonSprite.PlayAnim(0,2);
		buttonSprite.PlayAnimInReverse(0,2);
	}
	
	void PlayAnim_MouseRelease(){
	}
	
	void Update(){
		
	}
}
