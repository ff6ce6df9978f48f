/*
 * Shows the best score in the attached TextMesh, using the current run's score when it beats the
 * stored high score.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class BestShopScore : RefreshableParent {

	public override void Refresh ()
    {
        long highScore = ScoreController.Instance.GetHighScore();

        if(ScoreController.Instance.Score > highScore)
        {
            highScore = ScoreController.Instance.Score;
        }

		GetComponent<TextMesh>().text = string.Empty + highScore;
	}
}
