/*
 * On the first space key press, hides the prompt object and starts the Snake found on the object
 * named head.
 */
using UnityEngine;

public class SpaceStart : MonoBehaviour
{
    public GameObject Text;
    Snake snake;
    GameObject Snake;
    bool CanStart = true;


    void Awake() 
    {
        // calling other scripts
        Snake = GameObject.Find("head");
        snake = Snake.GetComponent<Snake>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("space") && CanStart == true)
        {
            Text.SetActive(false);
            snake.StartMoving();
            // Without this flag, each later press would add another repeating Move schedule.
            CanStart = false;
        }
    }
}
