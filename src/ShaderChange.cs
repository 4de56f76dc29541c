/*
 * Change replaces the renderer's material with a copy of oldMaterial using a transparent
 * vertex-lit shader and half-opacity white color.
 */
using UnityEngine;

[System.Serializable]
public class ShaderChange : MonoBehaviour
{
	public Material oldMaterial;
	
	public ShaderChange()
	{
	}
	
	public void Start()
	{
	}
	
	public void Change()
	{
		Material newMat = new Material( oldMaterial );
		newMat.shader = Shader.Find( "Transparent/VertexLit" );
		newMat.color = new Color(1, 1, 1, 0.5f);
		renderer.material = newMat;
	}
	
	public void Main()
	{
	}
}
