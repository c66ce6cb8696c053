/*
 * Loads the MainMenu scene as soon as this object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class startUpScript : MonoBehaviour
{
    private void Start()
    {
        Application.LoadLevel("MainMenu");
    }
}
