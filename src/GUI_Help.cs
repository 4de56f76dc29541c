/*
 * Runs a swipeable help carousel with a play button. Update drags the strip of 320-pixel pages
 * with touches in rectScreens, snaps to the next or previous page when a release passes 50 pixels
 * of offset, and otherwise eases imageXPos toward the current page. OnGUI draws the pages at that
 * offset. Releasing the play button starts SwitchToGame, which adds fade components and then sends
 * SwitchOn to the parent.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_Help : MonoBehaviour 
{
	  public Texture2D[] helpScreens;
	  public Texture2D backgroundImage;
	  public Texture2D buttonGfx;
	  public Rect rectScreens = new Rect(0, 260, 320, 159);
	  public Rect rectPlayButton = new Rect(34, 9, 253, 58);
	  public int playButtonState = 0;
	
	  public int screen = 0;
	  float imageXPos = 0;
	  float imageXTouchStartPos = 0;
	  float imageLastXPos = 0;
	  float xVelocity;
	
	
	  public void Start () {}
	
	
	  public void SpawnFade (GameObject target, bool destroyGameObjectOrNot, float lengthIn, float lengthOut)
	  {

		    FadeFromBlackAndDestroyGameObject spawnedFade = (FadeFromBlackAndDestroyGameObject) target.AddComponent("FadeFromBlackAndDestroyGameObject");
		    spawnedFade.startOpacity = 0.0f;
		    spawnedFade.waitOpacity = 1.0f;
		    spawnedFade.endOpacity = 0.0f;
		    spawnedFade.lengthInSec = lengthIn;
		    spawnedFade.lengthWait = 0.1f;
		    spawnedFade.lengthOutSec = lengthOut;
		    spawnedFade.destroyGameObject = destroyGameObjectOrNot;
	  }
	

	  public IEnumerator SwitchToGame ()
	  {
		    SpawnFade(this.gameObject, true, 1.0f, 0.0f);
		    yield return new WaitForSeconds(0.9f);
		
		    SpawnFade(this.transform.parent.gameObject, false, 0.1f, 0.95f);
		    this.transform.parent.gameObject.SendMessage("SwitchOn");
	  }
	
	  public void Update ()
	  {
		    bool screensTouched=false;

		    //touch/click release updates
		    if (playButtonState == 1) playButtonState = 0;
		
	
		    //touches
		    foreach(iPhoneTouch t in iPhoneInput.touches)
		    {
		
			      if (rectScreens.Contains(t.position))
			      {
				
			  		    screensTouched=true;

				      // Stores the finger's offset from the strip position, so dragging keeps the
				      // page under the finger without a jump.
				      if (t.phase == iPhoneTouchPhase.Began) imageXTouchStartPos = t.position.x + imageXPos*-1;
				      imageXPos = t.position.x - imageXTouchStartPos;

				      if (t.phase == iPhoneTouchPhase.Ended)
				      {
					        // Measures the offset from the current page's rest position. For
					        // example, on screen 1 (rest -320), releasing at -380 gives -60, so
					        // the next page is chosen.
					        if (imageXPos + (320 * screen) < -50) 
					        {
	 					          screen++;
						          xVelocity = (imageXPos - imageLastXPos) * 10;
	 					          if (screen >= helpScreens.Length) screen = helpScreens.Length-1;
					        }
					        else if (imageXPos + (320 * screen) > 50)
					        {
						          screen--;
						          xVelocity = (imageLastXPos - imageXPos) * -10;
						          if (screen < 0) screen = 0;
					        }
					  }
					  imageLastXPos = imageXPos;
				}
			  if (rectPlayButton.Contains(t.position))
			  {
				    // State 1 shows the pressed button and 2 on release starts the switch. State 3
				    // keeps the switch from starting again, because only state 1 is reset each
				    // frame.
				    playButtonState = 1;
				    if (t.phase == iPhoneTouchPhase.Ended) playButtonState = 2;
			  }
		}
	
		    // When no touch is dragging, SmoothDamp eases toward -320 times the page index over
		    // about 0.3 seconds, starting from the fling velocity.
		    if (!screensTouched) imageXPos = Mathf.SmoothDamp(imageXPos, screen*320*-1, ref xVelocity, 0.3f);
		

		//click: play button
		
		if (playButtonState == 2)
		{
			StartCoroutine(SwitchToGame());
			playButtonState = 3;
		}
	  }
	
	  public void OnGUI () {
		    GUI.depth = 5;
		    GUI.DrawTexture(new Rect(0, 0, 320, 480), backgroundImage, ScaleMode.StretchToFill, true);
	
		    int drawPosition = 0;

		    for (int n=0; n < helpScreens.Length; n++)
		    {
			      drawPosition = (int)(imageXPos + 320*n);
			      // Only pages overlapping the 320-pixel-wide screen are drawn.
			      if (drawPosition > -320 && drawPosition < 320)
			      {
				        Rect scr = new Rect(drawPosition, 0, 320, 429);
				        GUI.DrawTexture(scr, helpScreens[n]);
			      }
		    }
		    if (playButtonState > 0)
		    {
			      GUI.DrawTexture(new Rect(0, 429, 320, 51), buttonGfx);
		    }
	  }
	
	  public void OnDisable () {}
}
