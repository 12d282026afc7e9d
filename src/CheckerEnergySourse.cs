/*
 * Holds the lit and target state of one edge cell around the checker grid, and shows it with one
 * of four sprites chosen by those two flags. ChecksControllerScript clears, toggles and reads
 * isActive during its energy pass, while a click on this cell only asks that controller to rerun
 * the pass.
 */
using UnityEngine;

public class CheckerEnergySourse : MonoBehaviour
{
    public bool isActive;
    public bool isSource;
    public bool isTarget;
    public Sprite activeSprite;
    public Sprite targetActiveSprite;
    public Sprite nonActiveSprite;
    public Sprite TargetNonActiveSprite;

    /// <summary>
    /// Connection flags per side, 1 meaning open; not read by ChecksControllerScript, which checks
    /// only isActive and isTarget.
    /// </summary>
    public int[] sides = new int[4];

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// The controller is looked up by tag on every click, so an object tagged CheckerController
    /// with that component must exist.
    /// </summary>
    private void OnMouseDown()
    {
        GameObject.FindGameObjectWithTag("CheckerController").GetComponent<ChecksControllerScript>().EnergyProliferate();

    }

    public void ChangeSprite()
    {
        if (isActive)
        {
            if (isTarget)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = targetActiveSprite;
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = activeSprite;
            }
        }
        else
        {
            if (isTarget)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = TargetNonActiveSprite;
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = nonActiveSprite;
            }
        }

    }
    /// <summary>
    /// This toggles rather than sets, so the result depends on the controller having cleared the
    /// flag earlier in the same pass.
    /// </summary>
    public void changeActive()
    {
        isActive = !isActive;
        ChangeSprite();
    }


}
