/*
 * Moves the object forward along its local z axis at 0.8 units per second, then destroys it two
 * seconds after it starts.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private float startTime;
	
    void Start()
    {
        startTime=Time.realtimeSinceStartup;
    }
	
	void Update () {
        if ((Time.realtimeSinceStartup-startTime)<2f)
        {
            transform.Translate(new Vector3(0, 0, 1) * 0.8f * Time.deltaTime);
        }
        else
        {
            Destroy(this.gameObject);

        }
	}
}
