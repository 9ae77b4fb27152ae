/*
 * Deactivates its object on enable for every level except level 6.
 */
using UnityEngine;

public class HideWelding : MonoBehaviour
{
    private void OnEnable()
    {
        if (Level.levelNumber != 6)
            gameObject.SetActive(false);
    }
}
