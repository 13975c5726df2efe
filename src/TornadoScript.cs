/*
 * Runs one tornado spawned for a machine tile. init gathers the renderers and starts realInit,
 * which redirects the flow of each Plant neighbour to the machine tile, drains Cloud.cloudPower by
 * GameController.PRICE and despawns after tornadoTime. despawn runs its fade once: it undoes the
 * flow overrides, fades out the sound and renderers, then destroys the object. Update also
 * despawns early when the machine tile stops being a Machine. machineTile must be set before init,
 * since realInit reads its neighbours and sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TornadoScript : MonoBehaviour{

    public TileScript machineTile;
	/// <summary>
	/// Same list object as the machine tile's neighbours, so the despawn loop sees it as it stands
	/// at that time.
	/// </summary>
	private List<TileScript> neighbors;
	private bool despawned = false;

	public static float tornadoTime = GameController.TORNADO_LIFETIME;

	private TornadoSound sound;

	private Renderer[] renderers;

    void Update(){
        if (machineTile != null){
            if (machineTile.currentType != TileType.Machine){
                despawn();
            }
        }
    }

	public void init()
	{
		renderers = GetComponentsInChildren<Renderer>();
		if(renderers == null)
		{
			Debug.LogWarning("Cannot find renders in tornado!");
		}
		StartCoroutine(realInit());
	}

	private void fakeInit()
	{
	}

	public IEnumerator realInit()
	{
		setNeighbors();

		sound = transform.GetComponentInChildren<TornadoSound>();
		sound.tileSound = machineTile.tileSound;
		sound.init(machineTile);

		// Reset on every spawn, because the field is static and shared by all tornadoes.
		tornadoTime = GameController.TORNADO_LIFETIME;

		// Started as its own coroutine, so the cost is paid while the rest of realInit carries on.
		StartCoroutine(payTheCost(GameController.PRICE));
		foreach (TileScript tile in neighbors)
		{
			if (tile.currentType == TileType.Plant)
			{
				FlowObject flow = tile.GetComponent<PlantBehaviour>().flowObject;
				flow.overrideTile = machineTile;
			}
		}
		TileController.updateFlow();

		yield return new WaitForSeconds(tornadoTime);

		despawn();
    }
    
    public void despawn(){
        if (!despawned){
            despawned = true;
			StartCoroutine(despawnTornado());
        }
    }

	private IEnumerator despawnTornado()
	{
		foreach (TileScript tile in neighbors)
		{
			if (tile.currentType == TileType.Plant)
			{
				FlowObject flow = tile.GetComponent<PlantBehaviour>().flowObject;
				flow.overrideTile = null;
			}
		}
		TileController.updateFlow();
		sound.fadeOut(GameController.TORNADO_DESPAWN_FADE_TIME);
		float value = 0;
		while (value < 1)
		{
			// Alpha goes from 1 to 0 over the fade time, as the sound fades out.
			value += Time.deltaTime / GameController.TORNADO_DESPAWN_FADE_TIME;
			foreach (Renderer render in renderers){
				Color tempColor = render.material.color;
				render.material.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1 - value);
			}
			yield return null;
		}
		Destroy(this.gameObject);
	}

    /// <summary>
    /// Ten steps of 0.01 s each take price * 0.1, so the whole price is paid over about 0.1 s; for
    /// example, a price of 50 costs 5 per step.
    /// </summary>
    IEnumerator payTheCost(int price){
        for (int i = 0; i < 10; i++){
            yield return new WaitForSeconds(.01f);
            Cloud.cloudPower -= price * 0.1f;
        }
    }

	private void setNeighbors(){
		neighbors = machineTile.getNeighbors;
	}
}
