using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Shows how a game ended: the KO banner first, then the result panel with the score, the best
/// score of the mode, the play time and the items found for the first time in this game.
/// </summary>
[System.Serializable]
public class ScoreBoard : MonoBehaviour
{
	public GameObject ko;
	public GameObject result;
	public exSpriteFont resultScore;
	public exSpriteFont resultBest;
	public exSpriteFont resultTime;
	public exSpriteFont resultItems;
	
	public virtual void showKO(int gameMode)
	{
		ko.active = true;
	}
	
	public virtual void showResult(int gameMode, int score, float time, Array newItems)
	{
		// The best score is kept per mode, under the key that Player.Start reads for that mode.
		string key = "bestScore_survival";
		if(gameMode == 1)
			key = "bestScore_arcade";
		else if(gameMode == 2)
			key = "bestScore_insane";
		int best = PlayerPrefs.GetInt(key, 0);
		if(score > best)
		{
			best = score;
			PlayerPrefs.SetInt(key, best);
		}
		
		result.active = true;
		resultScore.text = score.ToString("00000000");
		resultBest.text = "BEST " + best.ToString("00000000");
		resultTime.text = string.Format("{0:00}:{1:00}", (int)(time / 60), (int)(time % 60));
		resultItems.text = "";
		for(int i = 0; i < newItems.length; i++)
			resultItems.text += (i > 0 ? ", " : "") + newItems[i];
	}
}
