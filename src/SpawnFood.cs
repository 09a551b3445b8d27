/*
 * Drops one food prefab at a random point inside the borders, both at Start and each time Snake
 * eats.
 */
using UnityEngine;

public class SpawnFood : MonoBehaviour
{
    public GameObject foodPrefab;
    public Transform borderTop, borderBottom, borderLeft, borderRight; // borders of the playing area.

    void Start()
    {
        Spawn();
    }

    public void Spawn()
    {
        // The int cast truncates toward zero, so 3.7 gives 3 and -3.7 gives -3.
        int x = (int) Random.Range(borderLeft.position.x+1, borderRight.position.x-1);
        int y = (int) Random.Range(borderBottom.position.y+1, borderTop.position.y-1);
        // instanciate food prefab
        Instantiate(foodPrefab, new Vector2(x,y), Quaternion.identity);
    }
}
