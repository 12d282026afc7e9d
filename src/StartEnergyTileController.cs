/*
 * An edge cell of the plumber grid: left cells act as selectable sources, and the others as
 * outputs that PlumberController clears and toggles during its pass. The sprite follows isActive.
 */
using UnityEngine;

public class StartEnergyTileController : MonoBehaviour
{

    public bool isActive;
    public bool isSource;
    public Sprite activeSprite;
    public Sprite nonActiveSprite;
    public int[] sides = new int[4];

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// When this cell is a source listed in LeftEnergySourceTiles, the clear-then-toggle leaves it
    /// lit and the other sources dark. Any click, source or not, reruns the plumber pass.
    /// </summary>
    private void OnMouseDown()
    {
        if (isSource)
        {
            foreach (GameObject go in GameObject.FindGameObjectWithTag("PlumberController").GetComponent<PlumberController>().LeftEnergySourceTiles)
            {
                go.GetComponent<StartEnergyTileController>().isActive = false;
                go.GetComponent<StartEnergyTileController>().ChangeSprite();
                
            }
            changeActive();
        }
            GameObject.FindGameObjectWithTag("PlumberController").GetComponent<PlumberController>().EnergyProliferate();


    }

    public void ChangeSprite()
    {
        if (isActive)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = activeSprite;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = nonActiveSprite;
        }
    }
    public void changeActive()
    {
        isActive = !isActive;
        ChangeSprite();
    }
}
