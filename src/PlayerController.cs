/*
 * Turns off every other MonoBehaviour on the player's vehicle object and leaves this one enabled.
 */
using UnityEngine;

/// <summary>
/// Marks the player's vehicle.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public void DisableAllScripts()
    {
        foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
        {
            if (script != this)
            {
                script.enabled = false;
            }
        }
    }
}
