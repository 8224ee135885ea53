/*
 * When a background tile named BG1 or BG2 leaves this trigger, it jumps right by twice its
 * collider width. A leaving BG2 also stops the menu train.
 */
using System;
using UnityEngine;

public class BoundaryMenu : MonoBehaviour
{

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.name.Equals("BG1") || col.name.Equals("BG2"))
        {
            float deltaX = col.GetComponent<BoxCollider2D>().size.x * 2;
            Vector3 tmp = col.transform.localPosition;
            tmp.x += deltaX;
            col.transform.localPosition = tmp;


            if (col.name.Equals("BG2")) {
                GetComponentInParent<Menu>().StopRunning();
            }
        }

    }
}
