using UnityEngine;

/// <summary>
/// Toggle button that arms or disarms the tile-reshaping tool on the checker controller.
/// </summary>
public class ScrewDriver : MonoBehaviour
{
    public GameObject controller;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseDown()
    {
        // A second click disarms it before any tile is picked.
        controller.GetComponent<ChecksControllerScript>().SonicScrewDriver = !controller.GetComponent<ChecksControllerScript>().SonicScrewDriver;

    }
}
