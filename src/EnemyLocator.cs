using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health bar over an enemy, turned to face the camera.
/// </summary>
public class EnemyLocator : MonoBehaviour
{
    public GameObject healthBar;
    public Image barFill;

    private Camera mainCamera;

    public void updateBarValue(float value)
    {
        // The bar may already be gone when a last hit lands.
        if (barFill)
        {
            barFill.fillAmount = value;
        }
    }

    public void DestroyHealthBar()
    {
        Destroy(healthBar);
    }

    public void changeMainCamera(Camera camera)
    {
        mainCamera = camera;
    }

    void LateUpdate()
    {
        if (mainCamera && healthBar)
        {
            healthBar.transform.rotation = mainCamera.transform.rotation;
        }
    }
}
