/*
 * Removes this foreground object through ForegroundController once it is left of the end-of-world
 * marker. The check runs each frame by x position and also on a 3D trigger with that marker. A
 * Rigidbody2D and a BoxCollider2D are required.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class ForegroundObject : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < GameObject.FindGameObjectWithTag("TheEndOfTheWorld").transform.position.x)
        {
            FindObjectOfType<ForegroundController>().DestroyMe(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("TriggerEnter: " + other.name.ToUpper());
        if (other.tag == "TheEndOfTheWorld")
        {
            FindObjectOfType<ForegroundController>().DestroyMe(gameObject);
        }
    }
}
