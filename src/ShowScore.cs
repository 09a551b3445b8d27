using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShowScore : MonoBehaviour
{
    public Text score;
    public Text highscore;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a key never saved, as before any first game.
        score.GetComponent<Text>().text = PlayerPrefs.GetInt("score").ToString();
        highscore.GetComponent<Text>().text = PlayerPrefs.GetInt("highscore").ToString();
    }
}
