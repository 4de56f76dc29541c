/*
 * Destroys its whole GameObject secondsToGo seconds after Start, five by default; changes made
 * later are ignored.
 */
using UnityEngine;

[System.Serializable]
public class selfDestructionTimer : MonoBehaviour
{
    public float secondsToGo;

    public selfDestructionTimer()
    {
        secondsToGo = 5;
    }

    public void Start()
    {
        Destroy(gameObject, secondsToGo);
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
