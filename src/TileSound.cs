/*
 * Plays a tile's movement sounds from its height history: any difference among the last ten
 * bufferedHeight samples counts as moving. In plural mode the tile's own looping source plays a
 * random clip for its type and fades out when the height settles. StartTileSound switches to the
 * listener-attached shared source until StopTileSound and a finished fade. setTileScript must be
 * called before Start, which reads the tile's parent.
 */
using UnityEngine;

public class TileSound : MonoBehaviour
{
    private AudioSource source;
    private TileScript ts;
    private GameObject mic;
    private Transform micTransform;

    public GameObject singleSoundPrefab;
    public GameObject singleRobotSoundPrefab;
    /// <summary>
    /// Shared by every TileSound and created once as the parent for one-shot sound objects.
    /// </summary>
    static public GameObject container;

    public AudioClip attack;
    public AudioClip damage;
    public AudioClip spawn;
    public AudioClip death;
    public AudioClip passiveToDefensive;
    
    public AudioClip[] RobotClipEffects;
    static public int soundsPlaying = 0;
    public float effectVolume = 1.0f;

    private int write = 0;
    /// <summary>
    /// Holds the last ten bufferedHeight samples; write is the slot of the newest.
    /// </summary>
    private float[] ringbuffer = new float[10];
    public enum RobotEffects { AttackLaser, PassiveToAggresive90, Invading30, goingUp, ArgressiveToPassive, goingDown, Defence30, nirvanaToPassive, passiveToNirvarna, attack_flame, invadingToPassive, Attack45, PassiveToAggresive60_120, destruction, defenceStill, Building, DeffenciveToPassive,AggressiveToDefence,DefenceToAgresive}

    private float volume = 1f;
    public float fadeSpeed = 3f;

    private Transform myTransform;

    // For plural clips
    public AudioClip[] pluralClipsMachines;
    public AudioClip[] pluralClipsPlants;
    // For single clips
    public AudioClip[] singleClipsPlants;
    public AudioClip[] singleClipsMachines;
    /// <summary>
    /// single selects the shared listener source; singleReleased records a StopTileSound call, so
    /// single mode ends only after the fade completes.
    /// </summary>
    private bool single = false;
    private bool singleReleased = true;

    static GameObject audioBox = null;
    /// <summary>
    /// Static and shared by all tiles; onMic ends up as the source added by the most recently
    /// started instance.
    /// </summary>
    static AudioSource onMic = null;

    // Use this for initialization
    void Start()
    {
        if (audioBox == null)
        {
            audioBox = new GameObject();
        }

        mic = ((AudioListener)GameObject.FindObjectOfType(typeof(AudioListener))).gameObject;
        audioBox.transform.parent = mic.transform;
        audioBox.transform.localPosition = Vector3.zero;

        onMic = audioBox.AddComponent<AudioSource>();

        micTransform = mic.transform;
        onMic.panLevel = 0.0f;


        source = audio;
        source.loop = true;

        myTransform = transform;

        //adjust the sound to be played from right height
        myTransform.position = new Vector3(myTransform.position.x, micTransform.position.y, myTransform.position.z);

        if (container == null)
        {
            container = new GameObject();
            container.transform.parent = ts.transform.parent;
            container.name = "AudioContainer";
        }
        
    }

    public void playSound(AudioClip clip)
    {
        GameObject obj = GameObject.Instantiate(singleSoundPrefab, myTransform.position, Quaternion.identity) as GameObject;
        
        obj.transform.position = transform.position;
        obj.transform.parent = container.transform;

        AudioSource src = obj.audio;

        src.clip = clip;
        src.volume = effectVolume;
        src.Play();
        
        GameObject.Destroy(obj, clip.length);
    }

    public void playSound(RobotEffects effect, bool primary = false)
    {
        // Plays only while fewer than two effects are counted, unless primary forces it; the sound
        // that brings the count to two plays at half volume.
        if (soundsPlaying < 2 || primary)
        {
            soundsPlaying++;
            // The enum value indexes RobotClipEffects, so the array order must match the
            // RobotEffects order.
            AudioClip clip = RobotClipEffects[(int)effect];

            GameObject obj = GameObject.Instantiate(singleRobotSoundPrefab, myTransform.position, Quaternion.identity) as GameObject;

            obj.transform.position = transform.position;
            obj.transform.parent = container.transform;

            AudioSource src = obj.audio;

            src.clip = clip;
            if (soundsPlaying == 2)
            {
                src.volume = effectVolume / 2.0f;
            }
            else
            {
                src.volume = effectVolume;
            }
            src.Play();
            GameObject.Destroy(obj, clip.length);
        }
    }

    public void setTileScript(TileScript _ts)
    {
        ts = _ts;
        // Filling every slot with the current height keeps Update from reporting movement on the
        // first frames.
        for (int i = 0; i < 10; i++)
		{
		    ringbuffer[i] = ts.bufferedHeight;
        }

        ringbuffer[write++] = ts.bufferedHeight;
    }

    void Update()
    {
        write++;
        if (write == 10)
        {
            write = 0;
        }
        ringbuffer[write] = ts.bufferedHeight;

        // Check if source playing
        bool playing = false;
        // After a single height change the tile counts as moving until ten equal samples have
        // refilled the buffer.
        for (int i = 0; i < 10; i++)
		{
            if (ringbuffer[write] != ringbuffer[i])
            {
                playing = true;
                break;
            }
        }
        if (!single)
        {
            if (playing && !source.isPlaying)
            {
                volume = 1f;
                source.volume = volume;
                play();
            }
            else if (source.isPlaying && !playing)
            {
                // The volume drops by fadeSpeed per second; at 3 it goes from 1 to 0 in about a
                // third of a second, and then the source stops.
                volume -= Time.deltaTime * fadeSpeed;
                if (volume <= 0)
                {
                    volume = 0;
                    stop();
                }
                source.volume = volume;
            }
        }
        else
        {
            if (playing && !onMic.isPlaying)
            {
                volume = 1f;
                onMic.volume = volume;
                singleStart();
            }
            else if (onMic.isPlaying && !playing)
            {
                volume -= Time.deltaTime * fadeSpeed;
                if (volume <= 0)
                {
                    volume = 0;
                    // If StopTileSound has not yet been called, single mode stays on and the next
                    // movement restarts the shared source.
                    if (singleReleased)
                    {
                        single = false;
                    }
                    singleStop();
                }
                onMic.volume = volume;
            }
        }
    }

    // Plural sounds
    void play()
    {
        // Integer Random.Range excludes its upper bound, so every index is valid; tile types other
        // than Machine and Plant keep the previous clip.
        if (ts.currentType == TileType.Machine && pluralClipsMachines.Length > 0)
        {
            source.clip = pluralClipsMachines[Random.Range(0, pluralClipsMachines.Length)];
        }
        else if (ts.currentType == TileType.Plant && pluralClipsPlants.Length > 0)
        {
            source.clip = pluralClipsPlants[Random.Range(0, pluralClipsPlants.Length)];
        }
        source.Play();
    }

    void stop()
    {
        source.Stop();
    }

    public void changePitch(float speed)
    {
    }

    // Single sounds
    // Held while growing/attacking etc.
    public void StartTileSound()
    {
        single = true;
        singleReleased = false;
    }

    public void StopTileSound()
    {
        singleReleased = true;
    }

    void singleStart()
    {
        onMic.volume = 1;
        if (ts.currentType == TileType.Plant && singleClipsPlants.Length > 0)
        {
            onMic.clip = singleClipsPlants[Random.Range(0, singleClipsPlants.Length)];
        }
        else if (ts.currentType == TileType.Machine && singleClipsMachines.Length > 0)
        {
            onMic.clip = singleClipsMachines[Random.Range(0, singleClipsMachines.Length)];
        }
        onMic.Play();
    }

    void singleStop()
    {
        onMic.Stop();
    }
}
