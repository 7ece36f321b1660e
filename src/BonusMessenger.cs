/*
 * Displays bonus amounts in a pool of UI Text slots: PointBonus writes the value, scaled by the
 * StatTracker hat count, into a free slot and starts FadeText, which shrinks and fades it, then
 * empties it so the slot is free again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BonusMessenger : MonoBehaviour {

	/// <summary>
	/// Slots whose text is empty count as free. FadeText clears the text once it has faded, which
	/// frees the slot.
	/// </summary>
	public Text[] bonusMessages;														
	GameObject GameManager;
	StatTracker StatTracker;
	Color resetColor;
	int resetSize;

	void Start () 
	{
		// Every slot is reset to the first slot's size and color, so the array needs at least one
		// element.
		resetSize = bonusMessages[0].fontSize;
		resetColor = bonusMessages[0].color;
	
		GameManager = GameObject.Find("GameManager");
		StatTracker = GameManager.GetComponent<StatTracker>();
	}




	public void PointBonus(int value)
	{
		int messageChoice = Random.Range(0, bonusMessages.Length);

		// Redraws up to 100 times while the drawn slot is in use; if every try hits a busy slot,
		// the last one drawn is overwritten.
		for (int i = 0; bonusMessages[messageChoice].text != string.Empty && i < 100; messageChoice = Random.Range(0, bonusMessages.Length), i++);

		if (bonusMessages[messageChoice] != null)
        {
            // Only shows text, e.g. 4 hats and value 50 give "+200!"; the score is not changed
            // here.
            bonusMessages[messageChoice].text = "+" + (StatTracker.GetNumHatsCollected() * value) + "!";
            StartCoroutine(FadeText(bonusMessages[messageChoice]));
        }
	}



	IEnumerator FadeText(Text text)
	{
		text.fontSize = resetSize;
		int newSize = resetSize;
		text.color = resetColor;
		Color newColor = resetColor;

		yield return new WaitForSeconds(.25f);

		while (newColor.a > 0)
		{
			if (newSize > 3)
				newSize -= 3;

			// With a fully opaque start color this takes about 50 steps; the size stops shrinking
			// once it is 3 or less.
			newColor.a -= .02f;
			text.color = newColor;
			text.fontSize = newSize;
			yield return new WaitForSeconds(.01f);
		}
		text.text = string.Empty;
	}
}
