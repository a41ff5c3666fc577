/*
 * Places and removes board overlays under the root container: choice tiles at the portal and,
 * optionally, at the camp, plus a portal area. hasMyTiles stops tiles being shown twice until
 * hidingTiles resets it.
 */
using UnityEngine;
using AURORS_kernel;
using System.Collections.Generic;

internal class FieldElements : MonoBehaviour
{
    private GameObject rootContainer;
    private GameObject tilesOfTheChoice;
    private GameObject portalArea;
    private bool hasMyTiles;

    public FieldElements(Dictionary<string, GameObject> prefabs)
    {
        rootContainer = prefabs.ContainsKey("root") ? prefabs["root"] : null;
        tilesOfTheChoice = prefabs.ContainsKey("tilesOfTheChoice") ? prefabs["tilesOfTheChoice"] : null;
        portalArea = prefabs.ContainsKey("portalArea") ? prefabs["portalArea"] : null;
        hasMyTiles = false;
    }

    public void showTiles(bool needRenderTilesInCamp)
    {
        // Repeated calls while tiles are shown do nothing.
        if (hasMyTiles)
        {
            return;
        }

        hasMyTiles = true;

        Vector3 positionForPortalTiles = new Vector3(6.65f, 0.02f, 1.9f);
        GameObject portalTilesInstantiateObj = Instantiate(tilesOfTheChoice, positionForPortalTiles, Quaternion.identity);
        portalTilesInstantiateObj.transform.SetParent(rootContainer.transform);
        // The name is built from the same arguments that hidingTiles passes to ID.getNewId when it
        // searches for the object.
        portalTilesInstantiateObj.name = ID.getNewId("portal", tilesOfTheChoice.name);

        // Portal tiles are always created; camp tiles only when requested.
        if (!needRenderTilesInCamp) {
            return;
        }

        Vector3 positionForCampTiles = new Vector3(6.65f, 0.02f, 4.7f);
        GameObject campTilesInstantiateObj = Instantiate(tilesOfTheChoice, positionForCampTiles, Quaternion.identity);
        campTilesInstantiateObj.transform.SetParent(rootContainer.transform);
        campTilesInstantiateObj.name = ID.getNewId("camp", tilesOfTheChoice.name);
    }

    public void hidingTiles() {
        // Looks up both tile sets by name across the scene, whether or not camp tiles were
        // created.
        Destroy(GameObject.Find(ID.getNewId("portal", tilesOfTheChoice.name)));
        Destroy(GameObject.Find(ID.getNewId("camp", tilesOfTheChoice.name)));
        hasMyTiles = false;
    }

    public void showPortalArea() {
        Vector3 position = new Vector3(7.9f, 0.02f, 0);
        GameObject portalAreaInstantiateObj = Instantiate(portalArea, position, Quaternion.identity);
        // The fixed name lets hidingPortalArea find this object under rootContainer.
        portalAreaInstantiateObj.name = "portalArea";
        portalAreaInstantiateObj.transform.SetParent(rootContainer.transform);
    }

    public void hidingPortalArea()
    {
        // Searches only the direct children of the root, which is where showPortalArea parents the
        // object; a missing one is ignored.
        Transform portalArea = rootContainer.transform.Find("portalArea");

        if (portalArea != null) {
            Destroy(portalArea.gameObject);
        }
    }
}
