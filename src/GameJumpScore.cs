using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameJumpScore : MonoBehaviour
{
    [SerializeField]
    Text m_Text;

    /// <summary>
    /// Create the specified score.
    /// </summary>
    /// <returns>The create.</returns>
    /// <param name="score">Score.</param>
    /// <param name="parent">Parent.</param>
    public static GameJumpScore Create(int score,Transform parent)
    {
        GameObject obj=CCLoad.LoadGameObject("JumpScore",parent);
        GameJumpScore result = obj.GetComponent<GameJumpScore>();

        result.SetScore(score);

        result.Play();

        return result;
    }

    /// <summary>
    /// Sets the score.
    /// </summary>
    /// <param name="score">Score.</param>
    public void SetScore(int score)
    {
        // A score of 25 shows as "+25".
        m_Text.text="+"+score.ToString();
    }

    /// <summary>
    /// Play this instance.
    /// </summary>
    public void Play()
    {
        StartCoroutine(StartPlay());
    }

    IEnumerator StartPlay()
    {
		// Moves the text to local y 70 over 0.5 s; the wait below matches this, so the popup is
		// destroyed as the move ends.
		LeanTween.moveLocalY (m_Text.gameObject, 70f, 0.5f);

        yield return new WaitForSeconds(0.5f);

        Destroy(gameObject);
    }
}
