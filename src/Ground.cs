/*
 * Pins the object to x = 0 and y = -3.6 in every Update, keeping z, so any other movement is
 * undone each frame.
 */
using UnityEngine;

[System.Serializable]
public class Ground : MonoBehaviour
{
    public Ground()
    {
    }

    public virtual void Update()
    {
        float ground_y = -3.6f;
        Vector3 position = this.transform.position;
        position.y = ground_y;
        this.transform.position = position;

        int ground_x = 0;
        Vector3 position1 = this.transform.position;
        position1.x = (float)(ground_x);
        this.transform.position = position1;
    }
}
