/*
 * Sets the static isPluginInitialized flag on Awake; nothing here resets it.
 */
using UnityEngine;

public class PluginsInitialization : MonoBehaviour
{
    public static bool isPluginInitialized;
    public static bool isRewarded;

    private void Awake()
    {
        isPluginInitialized = true;
    }
}
