using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.UI;

public class Snake : MonoBehaviour
{
    Vector2 dir = Vector2.right;
    
    // can be modified from the inspector
    public float MoveTime;
    public int WallCountIncreaseInterval;

    // other scripts
    SpawnFood food;

    // walls
    public GameObject WallPrefab;
    GameObject FoodSpawner;
    public Text txt;
    private Vector2 last_dir;
    List<Transform> tail = new List<Transform>();
    int walls_to_spawn = 1; // works in conjuncture w/ "WallCountIncreaseInterval"

    // grid borders
    public Transform borderTop, borderBottom, borderLeft, borderRight;

    // points counter
    int food_count;

    // sfx
    AudioSource source;
    public AudioClip Food;
    public AudioClip Death;
    public AudioClip Movement;

    void Awake() 
    {
        // calling other scripts
        FoodSpawner = GameObject.Find("camera");
        food = FoodSpawner.GetComponent<SpawnFood>();

        // enabling sfx
        source = GetComponent<AudioSource>();
    }

    public void StartMoving()
    {
        // The first step comes after MoveTime, then one every MoveTime seconds. Each call stacks
        // another repeating Move, so this must run only once.
        InvokeRepeating("Move", MoveTime, MoveTime);
    }


    bool ate = false;

    public GameObject tailPrefab;


    // Update is called once per frame
    void Update()
    {
        // diminishes possibility of double input (last_dir)
        if (Input.GetKey(KeyCode.RightArrow) && last_dir != -Vector2.right)
        {
            dir = Vector2.right;
        }
        else if (Input.GetKey(KeyCode.DownArrow) && last_dir != Vector2.up)
        {
            dir = -Vector2.up;
        }
        else if (Input.GetKey(KeyCode.LeftArrow) && last_dir != Vector2.right)
        {
            dir = -Vector2.right;
        }
        else if (Input.GetKey(KeyCode.UpArrow) && last_dir != -Vector2.up)
        {
            dir = Vector2.up;
        }
    }

    void Move()
    {
        //sfx
        source.clip = Movement;
        source.Play();

        // The head's position before the step is where the new or moved tail piece goes, so the
        // tail stays joined.
        Vector2 v = transform.position;
        transform.Translate(dir);
        last_dir = dir;
        

        // ate is set by the trigger and consumed here, so growth shows on the step after eating.
        if (ate)
        {
            // creating new tail piece
            GameObject g = Instantiate(tailPrefab, v, Quaternion.identity);

            // stick tail bit to start of list
            tail.Insert(0, g.transform);

            ate = false; 
        }
        else if (tail.Count > 0)
        {
            // Move last and stick it to the start of the list
            tail.Last().position = v;
            // Only the last piece moves, to the front: [A,B,C] becomes [C,A,B].
            tail.Insert(0, tail.Last());
            tail.RemoveAt(tail.Count - 1);
        }
    }

    void SpawnWall()
    {
        // spawns walls and ensures no spawn outside the playing area
        for (int i = 0; i < walls_to_spawn; i++)
        {
            // The float overload includes the max; the int cast truncates toward zero. Borders at
            // -10 and 10 give -9 to 9.
            int wall_x = (int)Random.Range(borderLeft.position.x + 1, borderRight.position.x - 1);
            int wall_y = (int)Random.Range(borderBottom.position.y + 1, borderTop.position.y - 1);
            Instantiate(WallPrefab, new Vector2(wall_x, wall_y), Quaternion.identity);
        }

        // depending on the "WallCountIncreaseInterval", this ensures that more walls will spawn each time
        if (food_count % WallCountIncreaseInterval == 0)
        {
            walls_to_spawn += 1;
        }
    }

    // Trigger from food and walls
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Food
        if (coll.gameObject.tag == "food")
        {
            //sfx
            source.clip = Food;
            source.Play();
            ate = true;
            food_count += 1;
            SetScore(food_count);
            Destroy(coll.gameObject); // destroy food collider
            food.Spawn(); // respawn food
            SpawnWall();
            Debug.Log("The player has acquired food.");
        }
        // Walls
        else if (coll.gameObject.tag == "kill_trigger")
        {
            //sfx
            source.clip = Death;
            source.Play();          
            //playerPrefs
            PlayerPrefs.SetInt("score", food_count);
            // Only a strictly higher score replaces the best; a missing key reads as 0.
            if (food_count > PlayerPrefs.GetInt("highscore"))
            {
                PlayerPrefs.SetInt("highscore", food_count);
            }
            Debug.Log("The player has collided.");
            // Stops the repeating Move before the scene changes.
            CancelInvoke("Move");
            SceneManager.LoadScene("EndScene");
        }
    }

    public void SetScore(int Score)
    {
        txt.GetComponent<Text>().text = Score.ToString();
    }
}
