// Does the engine's part for the game's scripts: builds a scene's objects, sets the scripts' serialized fields, sends Awake and Start.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Engine
{
    /// <summary>
    /// Any visibility, so private script fields are found by name as well as public ones; static
    /// fields are not.
    /// </summary>
    private const BindingFlags fieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// The object's name is what load later matches to a field name.
    /// </summary>
    public static GameObject create<T>(string name) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.AddComponent<T>();
        return gameObject;
    }

    /// <summary>
    /// Fills each field named like a part with that part, then sends Awake and then Start, so both
    /// see the fields already set; argument order doesn't matter. A name with no field makes
    /// GetField return null and SetValue throw NullReferenceException.
    /// </summary>
    public static T load<T>(params GameObject[] parts) where T : MonoBehaviour, new()
    {
        T script = new GameObject(typeof(T).Name).AddComponent<T>();

        foreach (GameObject part in parts)
        {
            typeof(T).GetField(part.name, fieldFlags).SetValue(script, part);
        }

        script.gameObject.SendMessage("Awake");
        script.gameObject.SendMessage("Start");
        return script;
    }

    public static T part<T>(MonoBehaviour script, string fieldName) where T : Component
    {
        // The field must hold a GameObject or the cast throws; gives its first component of type
        // T, or null.
        return ((GameObject)script.GetType().GetField(fieldName, fieldFlags).GetValue(script)).GetComponent<T>();
    }

    public static bool waitFor(Func<bool> condition)
    {
        // At most 100 checks 100 ms apart, about 10 seconds; the final call decides the result, so
        // a condition that turns true during the last sleep still counts.
        for (int i = 0; i < 100 && !condition(); i++)
        {
            Thread.Sleep(100);
        }

        return condition();
    }

    public static Authorization authorization()
    {
        return load<Authorization>(create<InputField>("loginInputField"), create<InputField>("passwordInputField"), create<Text>("errorMessage"));
    }

    public static RegistrationRoot registration()
    {
        return load<RegistrationRoot>(
            create<InputField>("registrationNickField"),
            create<InputField>("registrationLoginField"),
            create<InputField>("registrationPasswordField"),
            create<InputField>("registrationRepeatPasswordField"),
            create<InputField>("registrationFirstNameField"),
            create<InputField>("registrationLastNameField"),
            create<Text>("registrationErrorMessage"));
    }

    public static void fill(MonoBehaviour script, params string[] fieldsAndTexts)
    {
        // Pairs of field name and text: ("a", "x", "b", "y") sets a to x and b to y; an odd count
        // throws IndexOutOfRangeException.
        for (int i = 0; i < fieldsAndTexts.Length; i += 2)
        {
            part<InputField>(script, fieldsAndTexts[i]).text = fieldsAndTexts[i + 1];
        }
    }

    public static Dictionary<string, GameObject> matchPrefabs()
    {
        Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        foreach (string name in new[] { "root", "tilesOfTheChoice", "portalArea" })
        {
            prefabs[name] = new GameObject(name);
        }

        foreach (string name in new[] { "myHealth", "myMithril", "enemyHealth", "enemyMithril" })
        {
            prefabs[name] = create<Text>(name);
        }

        prefabs["myHeroAvatar"] = create<Image>("myHeroAvatar");
        prefabs["enemyHeroAvatar"] = create<Image>("enemyHeroAvatar");
        return prefabs;
    }
}
