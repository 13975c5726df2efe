/*
 * Shows a hover overlay on a tile model and publishes through InputController.tornadoEligible
 * whether the hovered tile may be hit by a tornado. That requires a Plant neighbour and a live
 * behaviour; leaving the model clears both the flag and the overlay.
 */
using System;
using UnityEngine;

public class MachineMouseOver : MonoBehaviour
{

    private GameObject overlay;
    private TileScript tile;
    void Start()
    {
        overlay = transform.FindChild("Overlay").gameObject;
        tile = transform.parent.gameObject.GetComponent<TileScript>();
    }

    public void OnMouseOver()
    {
        if(tile == null)
        {
            Debug.LogWarning("Tile should not be null!");
            return;
        }
        InputController.tornadoEligible = tile.currentBehaviour.hasNeighbour(TileType.Plant) && !tile.currentBehaviour.isDead;

        overlay.renderer.enabled = tile.currentBehaviour.hasNeighbour(TileType.Plant);
    }

    public void OnMouseExit()
    {
        InputController.tornadoEligible = false;
        overlay.renderer.enabled = false;
    }

    public void OnDestroy()
    {
        // The flag is cleared only if this overlay was showing, and any exception from reading the
        // overlay is swallowed.
        try
        {
            if (overlay.renderer.enabled)
            {
                InputController.tornadoEligible = false;
            } 
        }catch(Exception)
        {
        }
    }
}
