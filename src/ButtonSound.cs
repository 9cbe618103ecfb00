using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerDownHandler {
	public AudioClip click;
	private AudioSource source;

	/// <summary>
	/// The created source holds the clip that OnPointerDown plays.
	/// </summary>
	void Start () {
		source = gameObject.AddComponent<AudioSource>();
		source.clip = click;
		source.loop = false;
	}

	public void OnPointerDown(PointerEventData eventData){
		source.Play();
	}
}
