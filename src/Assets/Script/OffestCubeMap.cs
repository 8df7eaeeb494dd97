/*
 * Hides every object in x at start, and setColor tints the car body material red.
 */
using UnityEngine;

public class OffestCubeMap : MonoBehaviour {
	public GameObject[] x;
	private Material mat;
	private float offset = 1f;
	// Use this for initialization
	void Start () {
		for (int j=0;j<x.Length;j++)
		{
			x[j].SetActive(false);	
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void setColor(){
		int length=gameObject.renderer.materials.Length;
		for (int i=0;i<length;i++)
		{
			Debug.Log(gameObject.renderer.materials[i].name);
			// Reading renderer.materials yields per-renderer instances whose names end in "
			// (Instance)", so the search matches that form; only the first match is changed.
			if (gameObject.renderer.materials[i].name.Equals("body3 (Instance)"))
			{
				mat = gameObject.renderer.materials[i];
				Color color = mat.color;
				color.r = 255.0f;
				color.g = 0.0f;
				color.b = 0.0f;
				mat.SetColor("_Color",color);
				mat.SetColor("_SpecColor",color);
				break;
			}
		}		
	}
}
