/*
 * Main menu: initializes post-login statics and opens the WebSocket when Start is pressed. It
 * moves to the BeforeGame scene only if the connection reports success.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AURORS_kernel;

public class MainMenu : MonoBehaviour
{
    void Awake()
    {
        InitializerStatics.initializeAfterAuthorization();
    }

    private void onConnectCallback(bool value)
    {
        // A failed connection leaves the player on the menu.
        if (!value)
        {
            return;
        }

        SceneManager.LoadScene("Scenes/BeforeGame/BeforeGame");
    }

    public void startGameButton()
    {
        API.connectWebSocket(this.onConnectCallback);
    }

    public void exitButton()
    {
        Application.Quit();
    }

    public void bestiary()
    {
        SceneManager.LoadScene("Scenes/Bestiary/Bestiary");
    }
}
