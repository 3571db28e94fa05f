/*
 * Declares a component whose only method, Awake, has an empty body.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

public class RestorePurchases : MonoBehaviour
{
    void Awake()
    {
    }
}
