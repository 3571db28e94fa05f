/*
 * Gives a button a press effect while its Button is interactable. On pointer down it tweens the
 * scale to 85% of the scale recorded in Awake over 0.1 seconds, and on pointer up it tweens the
 * scale back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    Vector3 m_origScale;
    float m_animTime = 0.1f;
    void Awake() {
        m_origScale = transform.localScale;
    }
    public void OnPointerDown(PointerEventData eventData) {
        if (gameObject.GetComponent<Button>().interactable == true) {
            LeanTween.scale(gameObject, m_origScale * 0.85f, m_animTime);
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (gameObject.GetComponent<Button>().interactable == true) {
            LeanTween.scale(gameObject, m_origScale, m_animTime);
        }
    }
}
