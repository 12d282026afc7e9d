/*
 * A checker grid cell whose sides array holds open flags in the cell's own frame, while its z
 * rotation maps them to screen sides for the four get...SideConnection methods that
 * ChecksControllerScript reads. A click asks that controller to slide the cell, and isEmpty marks
 * the slot other cells slide into.
 */
using UnityEngine;

public class TileCheckerController : MonoBehaviour
{

    public bool isActive;
    public bool isEmpty;
    public Sprite activeSprite;
    public Sprite nonActiveSprite; 
    public Sprite activeSprite1;
    public Sprite nonActiveSprite1;
    public Sprite activeSprite2;
    public Sprite nonActiveSprite2;
    public Sprite activeSprite3;
    public Sprite nonActiveSprite3;
    public Sprite activeSprite4;
    public Sprite nonActiveSprite4;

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
        // Returns the index in sides of the side now facing up. The +1 absorbs float readback just
        // below a multiple of 90: z = 269.99 truncates to 269, +1 gives 270, and /90 gives 3;
        // 359.99 gives 360/90 = 4, which wraps to 0.
        return (((int)gameObject.transform.rotation.eulerAngles.z + 1) / 90) % 4;
    }
    public int getTopSideConnection()
    {
        return sides[getTopSide()];
    }
    public int getRightSideConnection()
    {
        return sides[(getTopSide() + 1) % 4];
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
        GameObject.FindGameObjectWithTag("CheckerController").GetComponent<ChecksControllerScript>().trySwap(gameObject);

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

    /// <summary>
    /// Only changes which sprites ChangeSprite will use; the renderer keeps its current sprite
    /// until the next ChangeSprite call. Values other than 1 to 4 leave the pair unchanged.
    /// </summary>
    internal void setSprites(int pair)
    {
        switch (pair)
        {
            case 1:
                activeSprite = activeSprite1;
                nonActiveSprite = nonActiveSprite1;
                break;
            case 2:
                activeSprite = activeSprite2;
                nonActiveSprite = nonActiveSprite2;
                break;
            case 3:
                activeSprite = activeSprite3;
                nonActiveSprite = nonActiveSprite3;
                break;
            case 4:
                activeSprite = activeSprite4;
                nonActiveSprite = nonActiveSprite4;
                break;
        }
    }
}
