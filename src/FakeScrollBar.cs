/*
 * Sets the attached Scrollbar's handle size to the size field every frame, overriding any change
 * made elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class FakeScrollBar : MonoBehaviour
{

    public float size;

    void Update()
    {
        GetComponent<Scrollbar>().size = size;
        
    }
}
