using System;
using System.Collections.Generic;
using System.Linq;
using AURORS_kernel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    /// <summary>
    /// Each row breaks one registration rule and gives the exact error text the screen is expected
    /// to show; the second row's passwords differ only in their last letter.
    /// </summary>
    [Theory]
    [InlineData(" ", "login", "Secret!pw", "Secret!pw", "Ivan", "Petrov", "Заполните все поля!")]
    [InlineData("nick", "login", "Secret!pw", "Secret!pq", "Ivan", "Petrov", "Пароли не совпадают!")]
    [InlineData("nick", "login", "Sec!pw", "Sec!pw", "Ivan", "Petrov", "Пароль не может быть меньше 8ми символов!")]
    [InlineData("nick", "login", "secret12", "secret12", "Ivan", "Petrov", "Пароль должен содержать хотя бы один специальный символ или букву в верхнем регистре.")]
    [InlineData("nick", "1login", "Secret!pw", "Secret!pw", "Ivan", "Petrov", "Никнейм и Логин не могут начинаться с цифр.")]
    [InlineData("ni-ck", "login", "Secret!pw", "Secret!pw", "Ivan", "Petrov", "Никнейм не может содержать спецсимволов.")]
    [InlineData("nick 1", "log in", "Secret!pw", "Secret!pw", "Ivan", "Petrov", "Логин не может содержать спецсимволов и пробелов.")]
    [InlineData("nick", "login", "Secret!pw", "Secret!pw", "Ivan", "Petrov2", "Имя и Фамилия не могут содержать спецсимволы и цифры.")]
    public void registrationRulesShowTheirMessageAndSendNothing(string nick, string login, string password, string repeat, string firstName, string lastName, string message)
    {
        SceneManager.LoadScene("Scenes/Registration/Registration");
        // Reset because the flag is static and an earlier test may have set it.
        ClientMetadata.isRegistrationSuccessful = false;
        RegistrationRoot registration = Engine.registration();
        Engine.fill(registration, "registrationNickField", nick, "registrationLoginField", login, "registrationPasswordField", password,
            "registrationRepeatPasswordField", repeat, "registrationFirstNameField", firstName, "registrationLastNameField", lastName);
        registration.createButton();
        Assert.Equal(message, Engine.part<Text>(registration, "registrationErrorMessage").text);
    }

    [Fact]
    public void registrationFieldsLimitCheckTrimAndGoBack()
    {
        RegistrationRoot registration = Engine.registration();
        InputField password = Engine.part<InputField>(registration, "registrationPasswordField");
        GameObject error = Engine.part<Text>(registration, "registrationErrorMessage").gameObject;
        password.text = new string('a', 40);
        // The stub's InputField cuts text only when characterLimit is above zero, so this expects
        // the script to have set a limit of 30.
        Assert.Equal(30, password.text.Length);
        // Seven characters with the spaces and five without, so the minimum check is expected to
        // show the error and trimming to leave "Sec!p".
        password.text = " Sec!p ";
        registration.checkMinCharacterLimit(password);
        Assert.True(error.activeInHierarchy);
        registration.trimWhiteSpace(password);
        Assert.Equal("Sec!p", password.text);
        // An empty field is expected to hide the error again rather than count as too short.
        password.text = "";
        registration.checkMinCharacterLimit(password);
        Assert.False(error.activeInHierarchy);
        password.text = "Secret!pw";
        // Going back is expected to clear the password and load the scene named below.
        registration.backButton();
        Assert.Equal("", password.text);
        Assert.Equal("Scenes/Аuthorization/Аuthorization", SceneManager.loadedSceneName);
    }

    [Fact]
    public void deckChoiceSelectsAndDeselects()
    {
        GameObject plantsBorder = new GameObject("plantsBorder");
        GameObject undeadBorder = new GameObject("undeadBorder");
        GameObject choiseButton = new GameObject("choiseButton");
        BeforeGame_plantsButtonBehavior plants = Engine.load<BeforeGame_plantsButtonBehavior>(plantsBorder, undeadBorder, choiseButton);
        BeforeGame_undeadButtonBehavior undead = Engine.load<BeforeGame_undeadButtonBehavior>(undeadBorder, plantsBorder, choiseButton);
        // Deactivated after load, so each script's Awake and Start ran with the borders still
        // active.
        plantsBorder.SetActive(false);
        undeadBorder.SetActive(false);
        // Plants twice selects then deselects; plants then undead leaves undead chosen with only
        // its border and the button shown; plants again switches; undead twice switches, then
        // deselects back to the placeholder.
        plants.OnPointerClick(new PointerEventData());
        plants.OnPointerClick(new PointerEventData());
        Assert.Equal(ID.dummyGuid, ClientMetadata.beforeGame_selectedDeckId);
        Assert.False(plantsBorder.activeInHierarchy || choiseButton.activeInHierarchy);
        plants.OnPointerClick(new PointerEventData());
        undead.OnPointerClick(new PointerEventData());
        Assert.Equal(ClientMetadata.undeadGuid, ClientMetadata.beforeGame_selectedDeckId);
        Assert.True(undeadBorder.activeInHierarchy && choiseButton.activeInHierarchy);
        Assert.False(plantsBorder.activeInHierarchy);
        plants.OnPointerClick(new PointerEventData());
        Assert.Equal(ClientMetadata.plantsGuid, ClientMetadata.beforeGame_selectedDeckId);
        Assert.False(undeadBorder.activeInHierarchy);
        undead.OnPointerClick(new PointerEventData());
        undead.OnPointerClick(new PointerEventData());
        Assert.Equal(ID.dummyGuid, ClientMetadata.beforeGame_selectedDeckId);
        Assert.False(undeadBorder.activeInHierarchy || choiseButton.activeInHierarchy);
    }

    [Fact]
    public void spinnerTurnsEachFrame()
    {
        GameObject spinner = Engine.create<RectTransform>("spinner");
        spinner.AddComponent<BeforeGame_SpinnerBehavior>();
        spinner.SendMessage("Start");
        // Two frames of 0.5 s are expected to total -240 degrees; the stub's Rotate adds raw
        // angles without wrapping, so the negative total is compared directly, to three decimals.
        Time.deltaTime = 0.5f;
        spinner.SendMessage("Update");
        spinner.SendMessage("Update");
        Assert.Equal(-240f, spinner.GetComponent<RectTransform>().eulerAngles.z, 3);
    }

    [Fact]
    public void endOfMatchShowsItsFormAndReturnsToMenu()
    {
        GameObject winForm = new GameObject("winForm");
        GameObject loseForm = new GameObject("loseForm");
        ClientMetadata.matchEndWindow = MatchEndType.defeat;
        // The same two objects are reused, so the second load must both show the win form and hide
        // the lose form.
        Engine.load<EndMatch_root>(winForm, loseForm);
        Assert.True(loseForm.activeInHierarchy && !winForm.activeInHierarchy);
        ClientMetadata.matchEndWindow = MatchEndType.victory;
        Engine.load<EndMatch_root>(winForm, loseForm);
        Assert.True(winForm.activeInHierarchy && !loseForm.activeInHierarchy);
        Engine.load<EndMatch_click>().OnPointerClick(new PointerEventData());
        Assert.Equal("Scenes/MainMenu/MainMenu", SceneManager.loadedSceneName);
    }

    private static Dictionary<string, GameObject> matchPrefabs()
    {
        // Fills the decks first, so lookups in ClientMetadata.decks find both of them.
        InitializerStatics.initializeAfterAuthorization();
        return Engine.matchPrefabs();
    }

    [Fact]
    public void matchCanvasShowsNumbersAndHeroes()
    {
        Dictionary<string, GameObject> prefabs = matchPrefabs();
        CanvasElements canvas = new CanvasElements(prefabs);
        canvas.changeAllNumbers(30, 1, 28, 2);
        canvas.renderHeroes(ClientMetadata.undeadGuid, ClientMetadata.plantsGuid);
        // Texts are expected in the argument order of changeAllNumbers: my health, my mithril,
        // enemy health, enemy mithril.
        Assert.Equal("30 1 28 2", String.Join(" ", new[] { "myHealth", "myMithril", "enemyHealth", "enemyMithril" }.Select(name => prefabs[name].GetComponent<Text>().text)));
        // The stub's Resources.Load names a sprite by its path, so the path itself is compared;
        // undead was passed first, so its hero is the player's.
        Assert.Equal("Images/CardAvatars/bone_lord", prefabs["myHeroAvatar"].GetComponent<Image>().sprite.name);
        Assert.Equal("Images/CardAvatars/old_oak", prefabs["enemyHeroAvatar"].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void matchFieldShowsAndHidesTilesAndPortalArea()
    {
        Dictionary<string, GameObject> prefabs = matchPrefabs();
        FieldElements field = new FieldElements(prefabs);
        field.showTiles(false);
        field.showTiles(true);
        // After showTiles(false) then showTiles(true), portal tiles are expected under root and no
        // camp tiles at all.
        Assert.Equal(prefabs["root"].transform, GameObject.Find("portal_tilesOfTheChoice").transform.parent);
        Assert.Null(GameObject.Find("camp_tilesOfTheChoice"));
        field.hidingTiles();
        // The stub's Find skips objects that Destroy took out of its list, so hidden tiles give
        // null.
        Assert.Null(GameObject.Find("portal_tilesOfTheChoice"));
        field.showTiles(true);
        // The next showTiles(true) is expected to produce camp tiles at z 4.7.
        Assert.Equal(4.7f, GameObject.Find("camp_tilesOfTheChoice").transform.position.z);
        field.showPortalArea();
        Assert.NotNull(prefabs["root"].transform.Find("portalArea"));
        field.hidingPortalArea();
        Assert.Null(prefabs["root"].transform.Find("portalArea"));
    }

    [Fact]
    public void moreInfoCardShowsTheCardOrItsSubstitute()
    {
        Dictionary<string, GameObject> prefabs = matchPrefabs();
        MoreInfoCard moreInfo = new MoreInfoCard(prefabs);
        Guid cardId = ClientMetadata.decks[ClientMetadata.plantsGuid].cards[0].id;
        moreInfo.createMoreInfoCard(ClientMetadata.plantsGuid, cardId, null);
        GameObject card = prefabs["root"].transform.Find("moreInfoCard").gameObject;
        // Without a substitute the card's own values show: Thorn Bush has damage 1 and health 3.
        Assert.Equal("Thorn Bush 1/3", card.GetComponent<Text>().text);
        Assert.Equal("Images/CardAvatars/thorn_bush", card.GetComponent<Image>().sprite.name);
        Assert.Equal(-250f, card.transform.localPosition.x);
        moreInfo.destroyMoreInfoCard();
        Assert.Null(prefabs["root"].transform.Find("moreInfoCard"));
        moreInfo.createMoreInfoCard(ClientMetadata.plantsGuid, cardId, new CardFactory_Substitute { damage = 5, health = 7 });
        // A substitute of 5/7 replaces the card's 1/3 in the text; the earlier card was destroyed,
        // so Find sees only this one.
        Assert.Equal("Thorn Bush 5/7", GameObject.Find("moreInfoCard").GetComponent<Text>().text);
    }
}
