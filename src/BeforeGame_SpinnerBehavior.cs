/*
 * Spins a UI element around its z axis.
 */
using UnityEngine;

public class BeforeGame_SpinnerBehavior : MonoBehaviour
{
    private RectTransform rectComponent;
    private float rotateSpeed = 200f;

    void Start()
    {
        rectComponent = GetComponent<RectTransform>();
    }

    void Update()
    {
        // Frame-rate independent: 200 × 1.2 gives 240 degrees per second in the negative z
        // direction.
        rectComponent.Rotate(0f, 0f, -rotateSpeed * Time.deltaTime * 1.2f);
    }
}
