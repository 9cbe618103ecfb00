using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerDownHandler {
	public AudioClip click;
	private AudioSource source;

	/// <summary>
	/// The created source only holds the clip; nothing here plays it, so OnPointerDown produces no
	/// sound.
	/// </summary>
	void Start () {
		source = gameObject.AddComponent<AudioSource>();
		source.clip = click;
		source.loop = false;
	}

	public void OnPointerDown(PointerEventData eventData){
	}
}
