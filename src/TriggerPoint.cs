/*
 * Receives Unity trigger enter and exit callbacks, whose handlers do nothing.
 */
using UnityEngine;
using Core.Utils;

public class TriggerPoint : BaseBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        
    }

    void OnTriggerExit(Collider other)
    {
        
    }
}
