/*
 * A plumber grid cell whose open sides are read through its z rotation with the same index math as
 * TileCheckerController; clicking it turns the cell and reruns PlumberController's pass.
 */
using UnityEngine;

public class TilePlumberController : MonoBehaviour
{
    public bool isActive;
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
    public int getTopSide()
    {
        return (((int)gameObject.transform.rotation.eulerAngles.z + 1) / 90) % 4;
    }
    public int getTopSideConnection()
    {
        return sides[getTopSide()];
    }
    public int getRightSideConnection()
    {
        return sides[(getTopSide()+1)%4];
    }
    public int getBottomSideConnection()
    {
        return sides[(getTopSide() + 2) % 4];
    }
    public int getLeftSideConnection()
    {
        return sides[(getTopSide() + 3) % 4];
    }

    private void OnMouseDown()
    {        
        // A +90 turn raises getTopSide by one, so the flag that read as right now reads as top: at
        // z = 0 right is sides[1], and at z = 90 top is sides[1].
        gameObject.transform.Rotate(0f, 0f, 90f);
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
