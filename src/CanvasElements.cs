/*
 * Holds the match HUD objects, taken by key from a prefab dictionary, and updates the health and
 * mithril numbers and both hero avatars.
 */
using AURORS_kernel;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

internal class CanvasElements : MonoBehaviour
{
    private GameObject myHealth;
    private GameObject myMithril;
    private GameObject myHeroAvatar;
    private GameObject enemyHealth;
    private GameObject enemyMithril;
    private GameObject enemyHeroAvatar;

    /// <summary>
    /// A key absent from prefabs leaves the matching field null; the methods below expect every
    /// field they use to be present.
    /// </summary>
    public CanvasElements(Dictionary<string, GameObject> prefabs)
    {
        myHealth = prefabs.ContainsKey("myHealth") ? prefabs["myHealth"] : null;
        myMithril = prefabs.ContainsKey("myMithril") ? prefabs["myMithril"] : null;
        myHeroAvatar = prefabs.ContainsKey("myHeroAvatar") ? prefabs["myHeroAvatar"] : null;
        enemyHealth = prefabs.ContainsKey("enemyHealth") ? prefabs["enemyHealth"] : null;
        enemyMithril = prefabs.ContainsKey("enemyMithril") ? prefabs["enemyMithril"] : null;
        enemyHeroAvatar = prefabs.ContainsKey("enemyHeroAvatar") ? prefabs["enemyHeroAvatar"] : null;
    }

    /// <summary>
    /// The parameters shadow the fields, so this. is needed to reach the GameObjects.
    /// </summary>
    public void changeAllNumbers(int myHealth, int myMithril, int enemyHealth, int enemyMithril)
    {
        this.myHealth.GetComponent<Text>().text = Convert.ToString(myHealth);
        this.myMithril.GetComponent<Text>().text = Convert.ToString(myMithril);
        this.enemyHealth.GetComponent<Text>().text = Convert.ToString(enemyHealth);
        this.enemyMithril.GetComponent<Text>().text = Convert.ToString(enemyMithril);
    }

    /// <summary>
    /// Each hero's avatar name is prefixed with Images/CardAvatars/ and loaded from Resources; for
    /// an avatar "x" the path is Images/CardAvatars/x. An empty or null name yields a null path.
    /// </summary>
    public void renderHeroes(Guid myDeckId, Guid enemyDeckId) {
        string myHeroUrl = ClientMetadata.getHeroByDeckId(myDeckId).getAvatar();
        string myHeroUrlExtended = String.IsNullOrEmpty(myHeroUrl) ? null : String.Format("Images/CardAvatars/{0}", myHeroUrl);
        this.myHeroAvatar.GetComponent<Image>().sprite = Resources.Load<Sprite>(myHeroUrlExtended);

        string enemyHeroUrl = ClientMetadata.getHeroByDeckId(enemyDeckId).getAvatar();
        string enemyHeroUrlExtended = String.IsNullOrEmpty(enemyHeroUrl) ? null : String.Format("Images/CardAvatars/{0}", enemyHeroUrl);
        this.enemyHeroAvatar.GetComponent<Image>().sprite = Resources.Load<Sprite>(enemyHeroUrlExtended);
    }
}
