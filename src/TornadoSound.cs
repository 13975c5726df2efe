/*
 * Plays a random tornado clip from a 2D audio source placed at the tile's horizontal position and
 * the listener's height. fadeOut ramps the volume down over a given time, and stop halts it at
 * once.
 */
using UnityEngine;
using System.Collections;

public class TornadoSound : MonoBehaviour
{

    public AudioClip[] tornadoAudio;
    private GameObject mic;
    private AudioSource source;
    public float defaultVolume = 0f;
    public TileSound tileSound;

	// Use this for initialization
    public void init(TileScript tile)
    {
        mic = ((AudioListener)GameObject.FindObjectOfType(typeof(AudioListener))).gameObject;
        source = gameObject.AddComponent<AudioSource>();
        //set in same place as tile
        transform.position = new Vector3(tile.gameObject.transform.position.x, mic.transform.position.y, tile.gameObject.transform.position.z);
        source.playOnAwake = false;
        source.loop = false;
        source.volume = 0.85f;
        source.panLevel = 0f;
        defaultVolume = source.volume;
        play();
    }

    public void play()
    {
        if (tornadoAudio.Length == 0)
        {
            Debug.LogWarning("No sounds on tornado! Add them to the prefab!");
            return;
        }
        source.clip = tornadoAudio[Random.Range(0, tornadoAudio.Length)];
        source.volume = defaultVolume;
        source.Play();
    }

    public void fadeOut(float time)
    {
        StartCoroutine(fade(time));
    }

    private IEnumerator fade(float time)
    {
        float originalTime = time;
        // The volume follows the remaining fraction of time, so with a time of 2 it is about 0.5
        // after one second; a time of zero or less changes nothing.
        while (time > 0)
        {
            time -= Time.deltaTime;
            source.volume = time / originalTime;
            yield return null;
        }
    }

    public void stop()
    {
        source.Stop();
    }
}
