/*
 * An empty component: its Start and Update methods do nothing.
 */
using UnityEngine;

public class DragMe : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {

    }
}
