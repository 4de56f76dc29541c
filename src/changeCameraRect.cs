/*
 * Blends the camera from a narrow side viewport to the full screen over blendTime seconds. Each
 * frame, fade grows by deltaTime/blendTime, and SmoothStep eases the x position, orthographic size
 * and viewport width between their start and end values. The component removes itself once
 * blendTime has passed.
 */
using UnityEngine;

[System.Serializable]
public class changeCameraRect : MonoBehaviour {

  public Rect startPos = new Rect(0,0,.25f,1);
  public Rect endPos = new Rect(0,0,1,1);
  public float blendTime = 0.5f;
 
  public float fade = 0;
  
  private float startTime;
  private float fadeRate;

  public float camStartOrthoSize = 13.06997f;
  public float camEndOrthoSize = 5.85f;
 
  public Vector3 camStartPos = new Vector3(10.5221f,6.64287f,22.32676f*-1);
  public Vector3 camEndPos = new Vector3(17.88776f,6.64287f,22.32676f*-1);
    
  public void Awake() {
    useGUILayout = false;
  }

  public void Start() {
    startTime = Time.time;
    fadeRate = 1/blendTime;
  }
  

  public void Update () { 
    // With blendTime 0.5, fade reaches 1 after about half a second; SmoothStep clamps it, so the
    // end values hold after that.
    fade += Time.deltaTime*fadeRate;
    float newX = Mathf.SmoothStep( camStartPos.x, camEndPos.x, fade);
    Vector3 camLocalPos = camera.transform.localPosition;
    camLocalPos.x = newX;
    camera.transform.localPosition = camLocalPos;

    camera.orthographicSize = Mathf.SmoothStep( camStartOrthoSize, camEndOrthoSize, fade);
    camera.rect = new Rect(0,0,Mathf.SmoothStep( startPos.width, endPos.width, fade),1);

        
    if (startTime+blendTime < Time.time) Destroy(this);
  }
  
  public void OnGUI() {

  }
  
}
