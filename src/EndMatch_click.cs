/*
 * Returns to the main menu scene when the end-of-match screen is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class EndMatch_click : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData e)
    {
        SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
    }
}
