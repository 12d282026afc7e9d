using UnityEngine;

/// <summary>
/// Button that applies the pipe result to the selected checker tile.
/// </summary>
public class confirmScript : MonoBehaviour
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
    void OnMouseDown()
    {
        controller.GetComponent<PlumberController>().Confirm();
    }
}
