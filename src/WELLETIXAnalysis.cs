using UnityEngine;

/// <summary>
/// Sends GameSettings' usage events, labelled with the loaded level, to Analysis.
/// </summary>
public class WELLETIXAnalysis {
	private static Analysis analysis = new Analysis();
	
	public static void logData(int id, string function) {
		analysis.log(typeof(GameSettings), function, Application.loadedLevelName, id.ToString());
	}
}
