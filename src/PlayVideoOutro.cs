/*
 * Plays the outro movie with its own soundtrack as the scene starts, drawn over a black frame.
 * Loads the credits scene when the movie ends or on a click, Escape or Space.
 */
using UnityEngine;

public class PlayVideoOutro : MonoBehaviour {

	public MovieTexture movie;
	public Texture black;
		
	void Start () {	
        movie.Play();
        setAudio();
		}
	
	Rect fullScreenRect = new Rect(0,0,640,480);
	/// <summary>
	/// Inset by 10 pixels on each side of the 640x480 area, leaving a black border.
	/// </summary>
	Rect movieRect = new Rect(10,10,620,460);
	
	void Update(){
        if(movie == null) return;
        if(movie.isPlaying == false || Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space)){
            Application.LoadLevel("credits");
            }
        }
        
    void OnGUI() {
        if (movie == null) return;
        GUI.DrawTexture (fullScreenRect, black);
        GUI.DrawTexture(movieRect, movie);
    }

    void setAudio(){
        AudioClip myAudioClip = audio.clip;
        myAudioClip = movie.audioClip;
        audio.clip = myAudioClip;
        audio.panLevel = 0f;  
		audio.Play();
        movie.Play();
        }
}
