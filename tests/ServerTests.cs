/*
 * Drives the client's authorization, registration, main-menu and matchmaking screens in-process
 * against a local GameServer, using xUnit facts. The server is started once before any test on a
 * free loopback port, and the client finds it through GAME_HOST. Each test moves through scenes
 * with Engine helpers and polls asynchronous server replies with Engine.waitFor. The tests share
 * static state in ClientMetadata and GameServer, so each one sets or clears the values it later
 * asserts on.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using AURORS_kernel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServerTests
{
    /// <summary>
    /// Kept so mainMenuConnectsOrStays can restart the server on the same port after stopping it.
    /// </summary>
    private static int port;

    /// <summary>
    /// ModuleInitializer runs before any code in the assembly, so the server is already listening
    /// when the first fact starts.
    /// </summary>
    [ModuleInitializer]
    internal static void startServer()
    {
        // Binding to port 0 makes the OS choose a free port. The probe is stopped before
        // GameServer.start so the server can bind that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("GAME_HOST", "localhost:" + port);
        GameServer.start(port);
    }

    private static RegistrationRoot register(string login)
    {
        // Cleared first, so a caller waiting for this flag to turn true sees the result of this
        // registration and not an earlier one.
        ClientMetadata.isRegistrationSuccessful = false;
        Engine.authorization().onClickRegistrationButton();
        RegistrationRoot registration = Engine.registration();
        // fill takes alternating field names and values. Both password fields match, so only the
        // login can make the form fail.
        Engine.fill(registration, "registrationNickField", "Player " + login, "registrationLoginField", login, "registrationPasswordField", "secret!pw",
            "registrationRepeatPasswordField", "secret!pw", "registrationFirstNameField", "Ivan", "registrationLastNameField", "Petrov");
        registration.createButton();
        return registration;
    }

    private static Authorization signIn(string login, string password)
    {
        Authorization authorization = Engine.authorization();
        Engine.fill(authorization, "loginInputField", login, "passwordInputField", password);
        authorization.onClickSingInButton();
        return authorization;
    }

    [Fact]
    public void registrationSendsAValidFormOnceALoginIsFree()
    {
        RegistrationRoot registration = register("anna");
        Assert.True(Engine.waitFor(() => SceneManager.loadedSceneName == "Scenes/Аuthorization/Аuthorization"));
        Assert.True(ClientMetadata.isRegistrationSuccessful);
        // A successful registration returns to the authorization scene and empties the
        // registration form.
        Assert.Equal("", Engine.part<InputField>(registration, "registrationLoginField").text);
        // Registering the same login again must be rejected, and the error appears in the form's
        // message text.
        registration = register("anna");
        Text error = Engine.part<Text>(registration, "registrationErrorMessage");
        Assert.True(Engine.waitFor(() => error.text == "Этот логин уже занят!"));
    }

    [Fact]
    public void signInKeepsTheUserOrShowsWhyNot()
    {
        register("boris");
        Engine.waitFor(() => ClientMetadata.isRegistrationSuccessful);
        Authorization authorization = Engine.authorization();
        Text error = Engine.part<Text>(authorization, "errorMessage");
        Assert.Equal("Регистрация прошла успешно!", error.text);
        Engine.fill(authorization, "loginInputField", "boris", "passwordInputField", "secret!pX");
        authorization.onClickSingInButton();
        // The old message is hidden as soon as sign-in is clicked, before the server answers the
        // wrong password.
        Assert.False(error.gameObject.activeInHierarchy);
        Assert.True(Engine.waitFor(() => error.text == "Неверный логин или пароль!"));
        // Setting a different expected version makes the server report the client as outdated. The
        // next line restores the matching value.
        GameServer.clientVersion = "next";
        Text outdated = Engine.part<Text>(signIn("boris", "secret!pw"), "errorMessage");
        Assert.True(Engine.waitFor(() => outdated.text == "Клиент устарел! Обновитесь"));
        GameServer.clientVersion = "2fZavFrIhXAk";
        // Cleared so the NotNull check proves this sign-in filled it in.
        ClientMetadata.userInfo = null;
        signIn("boris", "secret!pw");
        Assert.True(Engine.waitFor(() => SceneManager.loadedSceneName == "Scenes/MainMenu/MainMenu"));
        Assert.NotNull(ClientMetadata.userInfo);
        bool quit = false;
        Application.quitting += () => quit = true;
        Engine.authorization().cancelButton();
        Assert.True(quit);
    }

    [Fact]
    public void mainMenuConnectsOrStays()
    {
        Engine.authorization().onClickRegistrationButton();
        Assert.Equal("Scenes/Registration/Registration", SceneManager.loadedSceneName);
        // Even with no decks stored, loading MainMenu gives the plants deck a hero whose avatar
        // can be read.
        ClientMetadata.decks.Clear();
        MainMenu menu = Engine.load<MainMenu>();
        Assert.Equal("old_oak", ClientMetadata.getHeroByDeckId(ClientMetadata.plantsGuid).getAvatar());
        GameServer.stop();
        menu.startGameButton();
        Text error = Engine.part<Text>(signIn("gleb", "secret!pw"), "errorMessage");
        // With the server stopped, waitFor is expected to time out: the scene stays on
        // Registration and no sign-in error is shown.
        Assert.False(Engine.waitFor(() => SceneManager.loadedSceneName != "Scenes/Registration/Registration" || error.gameObject.activeInHierarchy));
        GameServer.start(port);
        menu.startGameButton();
        // Once the server is back on the saved port, the same menu instance can reach BeforeGame.
        Assert.True(Engine.waitFor(() => SceneManager.loadedSceneName == "Scenes/BeforeGame/BeforeGame"));
        Engine.load<BeforeGame_CancelButton>().OnPointerClick(new PointerEventData());
        menu.bestiary();
        Assert.Equal("Scenes/Bestiary/Bestiary", SceneManager.loadedSceneName);
    }

    [Fact]
    public void matchmakingSendsTheChosenDeckAndHearsTheClose()
    {
        register("vera");
        Engine.waitFor(() => ClientMetadata.isRegistrationSuccessful);
        signIn("vera", "secret!pw");
        Engine.waitFor(() => SceneManager.loadedSceneName == "Scenes/MainMenu/MainMenu");
        Engine.load<MainMenu>().startGameButton();
        Assert.True(Engine.waitFor(() => SceneManager.loadedSceneName == "Scenes/BeforeGame/BeforeGame"));
        string received = null;
        bool? closed = null;
        // Records the first received message and whether the socket closed normally, so the later
        // asserts can check them.
        API.SetWebSocketCallBack(new WebSocketCallBacks { onReceivedCallback = message => received = message, onCloseCallback = isNormal => closed = isNormal });
        GameObject plantsBorder = new GameObject("plantsBorder");
        GameObject choiseButton = new GameObject("choiseButton");
        // The plants border starts inactive, and the plants button is clicked before the choice
        // button sends its request.
        plantsBorder.SetActive(false);
        Engine.load<BeforeGame_plantsButtonBehavior>(plantsBorder, new GameObject("undeadBorder"), choiseButton).OnPointerClick(new PointerEventData());
        choiseButton.AddComponent<BeforeGame_ChoiseButtonBehavior>().OnPointerClick(new PointerEventData());
        Assert.True(Engine.waitFor(() => received != null));
        MATCHMAKING data = JSON.deserialize<MATCHMAKING>(received);
        Assert.Equal(ClientMetadata.userInfo.guid, data.userId);
        Assert.Equal(ClientMetadata.plantsGuid, data.deckId);
        Assert.Equal(MATCHMAKING_OPERATION_TYPE.START, data.operationType);
        // Cancelling from BeforeGame must close the matchmaking socket normally.
        Engine.load<BeforeGame_CancelButton>().OnPointerClick(new PointerEventData());
        Assert.True(Engine.waitFor(() => closed == true));
    }
}
