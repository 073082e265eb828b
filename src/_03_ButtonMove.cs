/*
 * Gives a button press feedback: it tweens to 85% of its size on press and back to its starting
 * scale on release, over 0.1 seconds, using the scale saved in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _03_ButtonMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private Vector3 m_origScale;//原本大小
	private float m_animTime = 0.1f;

	void Awake () {
		m_origScale = transform.localScale;
	}

	//按下縮小
	public void OnPointerDown (PointerEventData eventData) {
		// Disabled buttons skip the tween, so locked lanterns don't react to presses.
		if (gameObject.GetComponent<Button> ().interactable) {
			LeanTween.scale (gameObject, m_origScale * 0.85f, m_animTime);
		}
	}

	//放開還原
	public void OnPointerUp (PointerEventData eventData) {
		if (gameObject.GetComponent<Button> ().interactable) {
			LeanTween.scale (gameObject, m_origScale, m_animTime);
		}
	}

	/// <summary>
	/// MoveUp and MoveDown call each other when each tween finishes, so once either is called the
	/// object bobs 10 units up and down every half second without stopping.
	/// </summary>
	void MoveUp () {
		LeanTween.moveLocalY (gameObject, transform.localPosition.y + 10f, 0.5f).setOnComplete (MoveDown);
	}

	void MoveDown () {
		LeanTween.moveLocalY (gameObject, transform.localPosition.y - 10f, 0.5f).setOnComplete (MoveUp);
	}
}
