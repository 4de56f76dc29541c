using UnityEngine;

/// <summary>
/// A FadeFromBlack that, when its fade has run out, also destroys its GameObject if
/// destroyGameObject is set.
/// </summary>
[System.Serializable]
public class FadeFromBlackAndDestroyGameObject : FadeFromBlack
{
	public bool destroyGameObject = false;

	public new void Update()
	{
		base.Update();
		// FadeFromBlack removes itself once fade passes 1 in phase 3.
		if (phase == 3 && fade > 1 && destroyGameObject) Destroy(gameObject);
	}
}
