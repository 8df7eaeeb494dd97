using UnityEngine;

/// <summary>
/// Has the same inspector fields as ManuButtons but no behaviour.
/// </summary>
public class MenuPlay : MonoBehaviour {
	public Texture2D normal_texture;
	public Texture2D selectr_texture;
	public GameObject loadingWindow;
	public AudioSource buttonClick;
	public GUIText text;
	public GameObject pauseWindow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
