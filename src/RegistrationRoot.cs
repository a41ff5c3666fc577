/*
 * Registration form: caps every input at 30 characters and validates the entries in a fixed order,
 * showing the first rule that fails. It then sends a REGISTRATION request and handles the reply.
 * Success sets ClientMetadata.isRegistrationSuccessful so the authorization scene shows a notice,
 * and every way of leaving the form clears all fields first.
 */
using AURORS_kernel.JSONClasses;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AURORS_kernel;
using System.Linq;

public class RegistrationRoot : MonoBehaviour
{
    [SerializeField]
    private GameObject registrationNickField;

    [SerializeField]
    private GameObject registrationLoginField;

    [SerializeField]
    private GameObject registrationPasswordField;

    [SerializeField]
    private GameObject registrationRepeatPasswordField;

    [SerializeField]
    private GameObject registrationFirstNameField;

    [SerializeField]
    private GameObject registrationLastNameField;

    [SerializeField]
    private GameObject registrationErrorMessage;

    private InputField nickField;
    private InputField loginField;
    private InputField passwordField;
    private InputField repeatPasswordField;
    private InputField firstNameField;
    private InputField lastNameField;

    void Start()
    {
        // Caches the InputField components; createButton and loadAuthorizationScene read them, so
        // Start must have run first.
        nickField = registrationNickField.GetComponent<InputField>();
        loginField = registrationLoginField.GetComponent<InputField>();
        passwordField = registrationPasswordField.GetComponent<InputField>();
        repeatPasswordField = registrationRepeatPasswordField.GetComponent<InputField>();
        firstNameField = registrationFirstNameField.GetComponent<InputField>();
        lastNameField = registrationLastNameField.GetComponent<InputField>();
        nickField.characterLimit = 30;
        loginField.characterLimit = 30;
        passwordField.characterLimit = 30;
        repeatPasswordField.characterLimit = 30;
        firstNameField.characterLimit = 30;
        lastNameField.characterLimit = 30;
    }

    /// <summary>
    /// Live check on an input: 1 to 7 characters shows the short-password error, while empty text
    /// or 8 or more characters hides the error label.
    /// </summary>
    public void checkMinCharacterLimit(InputField input)
    {
        if (input.text.Length < 8 && input.text.Length != 0)
        {
            openRegistrationErrorMessage("Пароль не может быть меньше 8ми символов!");
        }
        else
        {
            registrationErrorMessage.SetActive(false);
        }
    }

    public void trimWhiteSpace(InputField input)
    {
        // Strips leading and trailing whitespace, so a nickname keeps only inner spaces.
        input.text = input.text.Trim();
    }

    private void openRegistrationErrorMessage(string desctiption)
    {
        registrationErrorMessage.SetActive(true);
        registrationErrorMessage.GetComponent<Text>().text = desctiption;
    }

    /// <summary>
    /// Null means the request failed and is ignored. Only a WARNING described as "duplicate login"
    /// gets the taken-login message; any other non-OK reply shows a generic failure.
    /// </summary>
    private void callBackCreateButton<T>(T responceObj) where T : REGISTRATION
    {
        if (responceObj == null)
        {
            return;
        }

        if (responceObj.message.type.Equals(MESSAGE_TYPE.WARNING) && responceObj.message.description.Equals("duplicate login"))
        {
            this.openRegistrationErrorMessage("Этот логин уже занят!");
        }
        else if (responceObj.message.type.Equals(MESSAGE_TYPE.OK))
        {
            ClientMetadata.isRegistrationSuccessful = true;
            this.loadAuthorizationScene();
        }
        else
        {
            this.openRegistrationErrorMessage("Регистрация не удалась!");
        }
    }

    public void createButton()
    {
        registrationErrorMessage.SetActive(false);
        string nick = nickField.text;
        string login = loginField.text;
        string password = passwordField.text;
        string repeatPassword = repeatPasswordField.text;
        string firstName = firstNameField.text;
        string lastName = lastNameField.text;

        // Blank fields are rejected first, which also guarantees nick and login are non-empty
        // before nick[0] and login[0] are read below. repeatPassword is not in this list, because
        // the equality check covers it.
        if (
            string.IsNullOrWhiteSpace(nick) ||
            string.IsNullOrWhiteSpace(login) ||
            string.IsNullOrWhiteSpace(password) ||
            string.IsNullOrWhiteSpace(firstName) ||
            string.IsNullOrWhiteSpace(lastName)
        ) {
            openRegistrationErrorMessage("Заполните все поля!");
            return;
        }

        if (!repeatPassword.Equals(password))
        {
            openRegistrationErrorMessage("Пароли не совпадают!");
            return;
        }

        // Example: a 7-character password fails here even when it matches its repeat.
        if (password.Length < 8)
        {
            openRegistrationErrorMessage("Пароль не может быть меньше 8ми символов!");
            return;
        }

        // Needs at least one uppercase letter or one character that is neither letter nor digit:
        // password1 fails, while Password1 and password_1 pass.
        if (!password.Any(item => char.IsUpper(item) || (!char.IsLetter(item) && !char.IsDigit(item))))
        {
            openRegistrationErrorMessage("Пароль должен содержать хотя бы один специальный символ или букву в верхнем регистре.");
            return;
        }

        // char.IsNumber also matches non-ASCII numeric characters, not just 0–9.
        if (char.IsNumber(nick[0]) || char.IsNumber(login[0]))
        {
            openRegistrationErrorMessage("Никнейм и Логин не могут начинаться с цифр.");
            return;
        }

        // The nick may hold letters, digits and whitespace; the login check below also rejects
        // whitespace.
        if (nick.Any(item => (!char.IsLetter(item) && !char.IsDigit(item) && !char.IsWhiteSpace(item))))
        {
            openRegistrationErrorMessage("Никнейм не может содержать спецсимволов.");
            return;
        }

        if (login.Any(item => (!char.IsLetter(item) && !char.IsDigit(item))))
        {
            openRegistrationErrorMessage("Логин не может содержать спецсимволов и пробелов.");
            return;
        }

        // Names allow only letters and whitespace, so digits and hyphens are both rejected.
        if (firstName.Any(item => (!char.IsLetter(item) && !char.IsWhiteSpace(item))) || lastName.Any(item => (!char.IsLetter(item) && !char.IsWhiteSpace(item))))
        {
            openRegistrationErrorMessage("Имя и Фамилия не могут содержать спецсимволы и цифры.");
            return;
        }

        REGISTRATION registration = new REGISTRATION();
        registration.nick = nick;
        registration.login = login;
        registration.password = password;
        registration.firstName = firstName;
        registration.lastName = lastName;
        // The reply arrives later through callBackCreateButton.
        API.callRegistration(registration, this.callBackCreateButton);
    }

    public void backButton()
    {
        // Backing out clears the success flag so the authorization scene shows no notice.
        ClientMetadata.isRegistrationSuccessful = false;
        this.loadAuthorizationScene();
    }

    private void loadAuthorizationScene()
    {
        nickField.text = "";
        loginField.text = "";
        passwordField.text = "";
        repeatPasswordField.text = "";
        firstNameField.text = "";
        lastNameField.text = "";
        SceneManager.LoadScene("Scenes/Аuthorization/Аuthorization");
    }
}
