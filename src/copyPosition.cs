using UnityEngine;

/*
  Move with 'target', while keeping some offset
*/
[System.Serializable]
public class copyPosition : MonoBehaviour {
  public GameObject target;
  public Vector3 offset = Vector3.zero;

  public void Start () {

  }

  public void Update () {
    // No smoothing is applied. The offset is fixed in world space, so the follower does not rotate
    // with the target.
    transform.position = target.transform.position + offset;
  }
}
