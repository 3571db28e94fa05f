/*
 * Shows a press-and-hold explanation. Pressing plays a touch sound and opens GameControl's
 * explanation window with this object's title, text and vertical position; releasing closes it.
 * Awake finds the controller by the object name GameControl, and without it both handlers do
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class m_Description : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    private GameControl GameControl;
    public float PosY;
    public string m_Title;
    [TextArea(3, 5)]
    public string m_Article;
    void Awake() {
        GameObject control = GameObject.Find("GameControl");
        if (control != null) GameControl = control.GetComponent<GameControl>();
    }
    public void OnPointerDown(PointerEventData eventData) {
        if (GameControl != null) {
            GameControl.MusicControl.SEPlay("Touch3");
            GameControl.isInterpretation(m_Title, m_Article, PosY);
        }
    }
    public void OnPointerUp(PointerEventData eventData) {
        if (GameControl != null) {
            GameControl.notInterpretation();
        }
    }
}
