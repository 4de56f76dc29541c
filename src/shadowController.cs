/*
 * Pins this object's height at yValue and fades it as the target rises. The alpha is opacity minus
 * twice the target's height above yValue, plus the offset set by SetOpacityOffset; with the
 * defaults, a target 0.25 above gives 0.5. Start sets the alpha to zero first.
 */
using UnityEngine;

[System.Serializable]
public class shadowController : MonoBehaviour{

  public Transform target;
  public float yValue = 0f;
  public float opacity = 1f;
  public float currentOpacity;
  public float opacityOffset = 0f;

  public void Start () {
    renderer.enabled = false;
    Color tempColor = renderer.material.color;
    tempColor.a = 0;
    renderer.material.color = tempColor;
    renderer.enabled = true;
  }
  
  public void Update () {
    Vector3 tempPos = transform.position;
    tempPos.y = yValue;
    transform.position = tempPos;
  }
  
  public void FixedUpdate () {
    currentOpacity = opacity - ((target.position.y-yValue)*2);
    Color tempColor = renderer.material.color;
    tempColor.a = currentOpacity + opacityOffset;
    renderer.material.color = tempColor;
  }
  
  public void SetOpacityOffset (float aVal) {
    opacityOffset = aVal;
  }
}
