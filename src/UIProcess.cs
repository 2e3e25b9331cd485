/*
 * Draws a value bar coloured by tier, with an optional second bar for an added amount. The Show
 * overload taking a Color sets the main bar to cur/max, and the one that also takes add shows the
 * add bar at (cur+add)/max. The rank and level overloads pick a colour from their number and call
 * those two. The rank-with-add form also adds a second label for cur beside the add label.
 */
using UnityEngine;

public class UIProcess : MonoBehaviour {

	public UIProgressBar currentValueProcessBar;
	public UIProgressBar addValueProcessBar;
	public UILabel valueLabel;
    public UILabel label;
	public UISprite sprite;

	public float cur;
	public float add;
	public float max;

	/// <summary>
	/// Inside this class, Color means this enum, not UnityEngine.Color.
	/// </summary>
	public enum Color
	{
		Green,
		Blue,
		Purple,
		Yellow
	}

	string green="2001";
	string greenAdd="2002";

	string blue="2007";
	string blueAdd="2008";

	string purple="2005";
	string purpleAdd="2006";

	string yellow="2003";
	string yellowAdd="2004";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(float cur, float max, Color color)
	{
		addValueProcessBar.gameObject.SetActive(false);
		sprite.gameObject.SetActive(false);

		// The bar shows the fraction of max: cur 30 with max 120 gives 0.25.
		currentValueProcessBar.value=cur/max;

		switch (color)
		{
			case Color.Green:
				currentValueProcessBar.foregroundWidget.GetComponent<UISprite>().spriteName=green;
				break;
			case Color.Blue:
				currentValueProcessBar.foregroundWidget.GetComponent<UISprite>().spriteName=blue;
				break;
			case Color.Purple:
				currentValueProcessBar.foregroundWidget.GetComponent<UISprite>().spriteName=purple;
				break;
			case Color.Yellow:
				currentValueProcessBar.foregroundWidget.GetComponent<UISprite>().spriteName=yellow;
				break;

		}
		valueLabel.text=cur.ToString();

		this.cur=cur;
		this.max=max;
		this.add=0;

	}

	public void Show(float cur, float max, Color color, float add)
	{
		Show (cur, max, color);
		addValueProcessBar.gameObject.SetActive(true);
		sprite.gameObject.SetActive(true);

		// The add bar shows the total after adding: cur 30, add 30 and max 120 give 0.5, against
		// the main bar's 0.25. The label then shows the added 30.
		addValueProcessBar.value=(add+cur)/max;
		
		switch (color)
		{
			case Color.Green:
				addValueProcessBar.foregroundWidget.GetComponent<UISprite>().spriteName=greenAdd;
				break;
			case Color.Blue:
				addValueProcessBar.foregroundWidget.GetComponent<UISprite>().spriteName=blueAdd;
				break;
			case Color.Purple:
				addValueProcessBar.foregroundWidget.GetComponent<UISprite>().spriteName=purpleAdd;
				break;
			case Color.Yellow:
				addValueProcessBar.foregroundWidget.GetComponent<UISprite>().spriteName=yellowAdd;
				break;
		}
		valueLabel.text=add.ToString();

		this.cur=cur;
		this.max=max;
		this.add=add;

	}

    public void Show(float cur,float max,int rank, float add)
    {
        // Ranks 1 to 3 are green, 4 to 6 blue and 7 to 9 purple; any other rank leaves the bars as
        // they were.
        switch (rank)
        {
            case 1:
            case 2:
            case 3:
                Show(cur, max, Color.Green, add);
                break;
            case 4:
            case 5:
            case 6:
                Show(cur, max, Color.Blue, add);
                break;
            case 7:
            case 8:
            case 9:
                Show(cur, max, Color.Purple, add);
                break;
        }



        // On the first call only, valueLabel is cloned into label, which shows cur. valueLabel
        // moves 60 right and the sprite 70 right, and the clone sits 100 left of the moved
        // valueLabel, which is 40 left of its old place.
        if (label == null)
        {
            GameObject tmp = Common.Instantiate(valueLabel.gameObject);
            Common.AddToParent(tmp.transform, transform);
            label = tmp.GetComponent<UILabel>();
            valueLabel.transform.localPosition += new Vector3(60, 0, 0);
            sprite.transform.localPosition += new Vector3(70, 0, 0);
            label.transform.localPosition = valueLabel.transform.localPosition - new Vector3(100, 0, 0);
            
        }
        label.text = cur.ToString();
    }

	public void Show(float cur,float max,int rank,bool showSlash=false)
	{
		switch (rank)
		{
		case 1:
		case 2:
		case 3:
			Show(cur,max,Color.Green);
			break;
		case 4:
		case 5:
		case 6:
			Show(cur,max,Color.Blue);
			break;
		case 7:
		case 8:
		case 9:
			Show(cur,max,Color.Purple);
			break;
		}

        // Replaces the plain value with both numbers, as in "30/120".
        if (showSlash)
        {
            valueLabel.text = cur + "/" + max;
        }
	}


    public void Show(float cur, float max, int level, float add,bool islevel)
    {

        // Levels below 30 are green, 30 to 44 blue, and 45 to 59 purple.
        if (level < 30)
        {
            Show(cur, max, Color.Green, add); 
            return;
        }
        if (level < 45)
        {
            Show(cur, max, Color.Blue, add);
            return;
        }
        if (level < 60)
        {
            Show(cur, max, Color.Purple, add);
            return;
        }
    }
}
