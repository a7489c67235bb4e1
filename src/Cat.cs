/*
 * Clicking this object's collider toggles OpenEyes between shown and hidden.
 */
using UnityEngine;

public class Cat : MonoBehaviour
{
    public GameObject OpenEyes;

    void OnMouseDown()
    {
        OpenEyes.SetActive(!OpenEyes.activeSelf);
    }
    
}
