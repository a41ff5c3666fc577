// The start: does the engine's part, playing one player's path through the game's scripts against the game's server stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Last text handed to the web socket receive callback; stays null until a message arrives,
    /// which Main polls for.
    /// </summary>
    private static string received;
    /// <summary>
    /// Set by the close callback whether or not the close was normal.
    /// </summary>
    private static bool closed;

    /// <summary>
    /// Prefixes each line with the scene name SceneManager reports at that moment.
    /// </summary>
    private static void show(string screen)
    {
        Console.WriteLine("[{0}] {1}", SceneManager.loadedSceneName, screen);
    }

    /// <summary>
    /// Waits until the error object is active or the scene is no longer the given one, then reports
    /// whether the error shows; a null text prints as "the error message".
    /// </summary>
    private static bool showsError(MonoBehaviour script, string errorField, string scene)
    {
        GameObject error = Engine.part<Text>(script, errorField).gameObject;
        Engine.waitFor(() => error.activeInHierarchy || SceneManager.loadedSceneName != scene);

        if (error.activeInHierarchy)
        {
            show("shows: " + (error.GetComponent<Text>().text ?? "the error message"));
        }

        return error.activeInHierarchy;
    }

    /// <summary>
    /// args[0] serves as both nick and login and args[1] as password; fewer than two arguments
    /// throws IndexOutOfRangeException at the fill below.
    /// </summary>
    public static void Main(string[] args)
    {
        Application.quitting += () => show("the application quits");
        SceneManager.LoadScene("Scenes/Authorization/Authorization");
        // The sign-in screen's registration button runs first; the registration screen's objects
        // are then built separately by Engine.registration.
        Engine.authorization().onClickRegistrationButton();

        RegistrationRoot registration = Engine.registration();
        Engine.fill(registration, "registrationNickField", args[0], "registrationLoginField", args[0],
            "registrationPasswordField", args[1], "registrationRepeatPasswordField", args[1],
            "registrationFirstNameField", "Ivan", "registrationLastNameField", "Petrov");
        show("registration of " + args[0]);
        registration.createButton();

        // Stops if the registration screen shows an error; otherwise the wait ended because the
        // scene changed.
        if (showsError(registration, "registrationErrorMessage", "Scenes/Registration/Registration"))
        {
            return;
        }

        Authorization authorization = Engine.authorization();
        show("shows: " + Engine.part<Text>(authorization, "errorMessage").text);
        Engine.fill(authorization, "loginInputField", args[0], "passwordInputField", args[1]);
        authorization.onClickSingInButton();

        // The scene name is read at this call, so the wait ends on an error or on any scene change
        // from here.
        if (showsError(authorization, "errorMessage", SceneManager.loadedSceneName))
        {
            return;
        }

        show("signed in as " + ClientMetadata.userInfo.guid);
        Engine.load<MainMenu>().startGameButton();

        // Waits about 10 seconds at most for the deck choice scene.
        if (!Engine.waitFor(() => SceneManager.loadedSceneName == "Scenes/BeforeGame/BeforeGame"))
        {
            show("can't connect to the game");
            return;
        }

        GameObject plantsBorder = new GameObject("plantsBorder");
        GameObject undeadBorder = new GameObject("undeadBorder");
        GameObject choiseButton = new GameObject("choiseButton");
        // Hidden before the scripts' Awake and Start run, so the click below is what can show the
        // plants border.
        plantsBorder.SetActive(false);
        undeadBorder.SetActive(false);
        choiseButton.SetActive(false);
        // load fills fields by the objects' names, so the order of the border arguments in these
        // two calls changes nothing.
        Engine.load<BeforeGame_undeadButtonBehavior>(undeadBorder, plantsBorder, choiseButton);
        Engine.load<BeforeGame_plantsButtonBehavior>(plantsBorder, undeadBorder, choiseButton).OnPointerClick(new PointerEventData());
        show(String.Format("deck chosen: {0}, plants border shown: {1}", ClientMetadata.beforeGame_selectedDeckId, plantsBorder.activeInHierarchy));

        GameObject spinner = Engine.create<RectTransform>("spinner");
        spinner.AddComponent<BeforeGame_SpinnerBehavior>();
        spinner.SendMessage("Start");
        // Nothing advances time here, so the frame length is set by hand before the single Update.
        Time.deltaTime = 0.02f;
        spinner.SendMessage("Update");
        show("spinner turned to " + spinner.transform.eulerAngles.z);

        // Registered before the click so that the two fields it sets can be polled right after.
        API.SetWebSocketCallBack(new WebSocketCallBacks
        {
            onReceivedCallback = message => received = message,
            onCloseCallback = isNormal => closed = true
        });
        choiseButton.AddComponent<BeforeGame_ChoiseButtonBehavior>().OnPointerClick(new PointerEventData());
        // Gives up after about 10 seconds; received may then still be null.
        Engine.waitFor(() => received != null);
        show("received: " + received);
        Engine.load<BeforeGame_CancelButton>().OnPointerClick(new PointerEventData());
        Engine.waitFor(() => closed);
        show("web socket closed: " + closed);

        SceneManager.LoadScene("Scenes/Game/Game");
        Dictionary<string, GameObject> prefabs = Engine.matchPrefabs();
        CanvasElements canvas = new CanvasElements(prefabs);
        canvas.changeAllNumbers(30, 1, 28, 2);
        // The first Guid becomes the player's hero and the second the enemy's, as the tests
        // expect.
        canvas.renderHeroes(ClientMetadata.plantsGuid, ClientMetadata.undeadGuid);
        show(String.Format("health {0}, mithril {1}, hero {2}; enemy health {3}, mithril {4}, hero {5}",
            prefabs["myHealth"].GetComponent<Text>().text, prefabs["myMithril"].GetComponent<Text>().text, prefabs["myHeroAvatar"].GetComponent<Image>().sprite.name,
            prefabs["enemyHealth"].GetComponent<Text>().text, prefabs["enemyMithril"].GetComponent<Text>().text, prefabs["enemyHeroAvatar"].GetComponent<Image>().sprite.name));

        new FieldElements(prefabs).showTiles(true);
        new FieldElements(prefabs).showPortalArea();
        show(String.Format("tiles at the portal: {0}, at the camp: {1}, portal area: {2}", GameObject.Find("portal_tilesOfTheChoice") != null,
            GameObject.Find("camp_tilesOfTheChoice") != null, prefabs["root"].transform.Find("portalArea") != null));

        // Indexes decks directly, so it throws KeyNotFoundException if the plants deck was never
        // filled in.
        new MoreInfoCard(prefabs).createMoreInfoCard(ClientMetadata.plantsGuid, ClientMetadata.decks[ClientMetadata.plantsGuid].cards[0].id, null);
        show("more info card: " + prefabs["root"].transform.Find("moreInfoCard").GetComponent<Text>().text);

        // Set before loading the end scene's script, which the tests expect to pick its form from
        // this value.
        ClientMetadata.matchEndWindow = MatchEndType.victory;
        SceneManager.LoadScene("Scenes/EndMatch/EndMatch");
        GameObject winForm = new GameObject("winForm");
        // The lose form is built inline; only its name matters for filling the field.
        Engine.load<EndMatch_root>(winForm, new GameObject("loseForm"));
        show(winForm.activeInHierarchy ? "the win form shows" : "the lose form shows");
        Engine.load<EndMatch_click>().OnPointerClick(new PointerEventData());
        Engine.load<MainMenu>().exitButton();
    }
}
