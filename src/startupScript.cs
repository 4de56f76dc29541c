/*
 * At startup, copies the two inspector flags into the iPhone screen-dimming and orientation
 * settings.
 */
using UnityEngine;

[System.Serializable]
public class startupScript : MonoBehaviour {

  public bool screenCanDarken = false;
  public bool verticalOrientation = false;
  
  public void Awake() {
    
    iPhoneSettings.screenCanDarken = screenCanDarken;
    iPhoneSettings.verticalOrientation = verticalOrientation;
    
    useGUILayout = false;
  }

}
