/*
 * Login screen: reads the login and password fields and sends them with a fixed client version via
 * API.callAutorisation. It then reacts to the server reply by showing an error, or by storing the
 * user info and loading the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AURORS_kernel;

public class Authorization : MonoBehaviour
{
    [SerializeField]
    private GameObject loginInputField;

    [SerializeField]
    private GameObject passwordInputField;

    [SerializeField]
    private GameObject errorMessage;

    void Awake()
    {
        // Runs in Awake so the static setup precedes Start and any button click.
        InitializerStatics.initializeDuringAuthorization();
    }

    void Start()
    {
        // Set by the registration scene after a successful sign-up, so arriving here shows a
        // success notice in the error label.
        if (ClientMetadata.isRegistrationSuccessful)
        {
            this.openAuthorizationErrorMessage("Регистрация прошла успешно!");
        }
    }

    /// <summary>
    /// A null reply means the request failed and is ignored. A WARNING whose description is
    /// "version" means an outdated client; any other WARNING is reported as a wrong login or
    /// password.
    /// </summary>
    private void callBackSingInButton<T>(T responceObj) where T : AUTORIZATION
    {
        if (responceObj == null)
        {
            return;
        }

        if (responceObj.message.type.Equals(MESSAGE_TYPE.WARNING))
        {
            if (responceObj.message.description == "version")
            {
                this.openAuthorizationErrorMessage("Клиент устарел! Обновитесь");
            }
            else
            {
                this.openAuthorizationErrorMessage("Неверный логин или пароль!");
            }
        }

        if (responceObj.message.type.Equals(MESSAGE_TYPE.OK))
        {
            ClientMetadata.userInfo = responceObj.userInfo;
            SceneManager.LoadScene("Scenes/MainMenu/MainMenu");
        }
    }

    public void onClickSingInButton()
    {
        string login = loginInputField.GetComponent<InputField>().text;
        string password = passwordInputField.GetComponent<InputField>().text;
        // Hides any previous error before the new request is sent.
        errorMessage.SetActive(false);

        API.callAutorisation(new AUTORIZATION
        {
            login = login,
            password = password,
            version = "2fZavFrIhXAk"
        }, this.callBackSingInButton);
    }

    public void cancelButton()
    {
        Application.Quit();
    }

    public void onClickRegistrationButton()
    {
        SceneManager.LoadScene("Scenes/Registration/Registration");
    }

    private void openAuthorizationErrorMessage(string desctiption)
    {
        errorMessage.SetActive(true);
        errorMessage.GetComponent<Text>().text = desctiption;
    }
}
