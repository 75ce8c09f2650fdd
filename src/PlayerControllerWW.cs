using UnityEngine;

public class PlayerControllerWW : MonoBehaviour
{
    public GameObject objectGraphics; // Object graphics to smoothly transition
    private GameObject currentWire;
    public GameObject[] wires = new GameObject[5]; // Assume there are 5 wires
    public float transitionSpeed = 10f; // Speed of the transition

    private int currentWireIndex = 2; // Start with the middle wire

    void Start()
    {
        currentWire = wires[currentWireIndex];
        UpdateWirePosition();
    }

    void Update()
    {
        // Adjust index when 'a' or left is pressed
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (currentWireIndex > 0)
            {
                currentWireIndex--;
                UpdateWirePosition();
            }
        }

        // Adjust index when 'd' or right is pressed
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            // Index stays within 0 to wires.Length - 1, so presses at either outermost wire are
            // ignored.
            if (currentWireIndex < wires.Length - 1)
            {
                currentWireIndex++;
                UpdateWirePosition();
            }
        }
        UpdateGraphicsPosition();
    }


    void UpdateWirePosition()
    {
        // Keep the x-position, take the wire's y and z
        Vector3 goalPosition = new Vector3(transform.position.x, wires[currentWireIndex].transform.position.y, wires[currentWireIndex].transform.position.z);
        transform.position = goalPosition;
    }

    /// <summary>
    /// The blend factor is transitionSpeed times frame time, so at 10 and 60 fps the graphics close
    /// about 16% of the remaining gap each frame; Lerp clamps the factor at 1, snapping outright on
    /// frames slower than 0.1 seconds.
    /// </summary>
    void UpdateGraphicsPosition()
    {
        // Smoothly transition the graphics position towards the actual object's position
        objectGraphics.transform.position = Vector3.Lerp(objectGraphics.transform.position, transform.position, transitionSpeed * Time.deltaTime);
    }
}
