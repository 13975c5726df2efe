/*
 * Plays an intro movie with Danish or English audio once a language button is pressed, then
 * returns to the main menu. A button message records the language in the shared settings object
 * fetched in Start, then assigns the movie and starts audio and video together. Update then leaves
 * for the menu when the movie ends or on a click, Escape or Space.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayVideo: MonoBehaviour {

	public MovieTexture video;
	public AudioClip danishAudio, englishAudio;
	public Texture black;
	public Texture2D bg;
		
	void Start () {		
		gameLanguage = GameSettings.getInstance();//set once
	}
	
	Rect fullScreenRect = new Rect(0,0,640,480);
	Rect movieRect = new Rect(10,10,620,460);
	/// <summary>
	/// Stays false until a language is chosen, so Update ignores input before playback starts.
	/// </summary>
	private bool isPlaying = false;
    
    void Update(){
        if(!isPlaying) return;
        if(movie == null) return;
        if(movie.isPlaying == false){
            loadMenu();
            }
        if(Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space)){
            loadMenu();
            }
        }
   void loadMenu(){
       audio.Stop();
       movie.Stop();
       Application.LoadLevel("MainMenu");
       }
    MovieTexture movie;
	GameSettings gameLanguage;
    void OnGUI() {
        if (movie == null) return;
        
        GUI.DrawTexture (fullScreenRect, black);
        GUI.DrawTexture(movieRect, movie);
    }

	/// <summary>
	/// A language choice relies on Start having already fetched gameLanguage.
	/// </summary>
	void OnButtonPress(string value){
		
		switch(value){
			case "Danish":
				gameLanguage.selectedLanguage = Language.Danish;
                        movie = video;
				setAudio(danishAudio);
				break;
			case "English":
				gameLanguage.selectedLanguage = Language.English;
                        movie = video;
                        setAudio(englishAudio);
				break;
			case "FullScreen":
				Screen.fullScreen = !Screen.fullScreen;
				break;
		}
	}

    void setAudio(AudioClip audioClip){
        AudioClip myAudioClip = audio.clip;
        myAudioClip = audioClip;
        audio.clip = myAudioClip;
        // A pan level of 0 plays the clip as 2D sound, unaffected by the listener's position.
        audio.panLevel = 0f;  
        audio.Play();
        movie.Play();
        isPlaying = true;
        }
}
