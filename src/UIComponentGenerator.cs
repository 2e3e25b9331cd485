/*
 * Sets up an NGUI scroll list on an existing panel and wraps it in a ScrollView handle. The
 * constructor adds soft clipping sized to the panel, a UIScrollView, a UIScrollViewListener, a
 * UIDragScrollView and a UIGrid child laid out from the top-left. Items are then added through
 * AddScrollViewItem and read back by index from the grid's children. The static helpers forward to
 * the handle's methods.
 */
using UnityEngine;

public class UIComponentGenerator
{
	
	public class ScrollView
	{
		public GameObject gameObject;
		
		public UIScrollView.Movement movement;
		
		public float	width;
		
		public float height;
		
		public float cellWidth;
		
		public float cellHeight;
		
		public bool	vertical;
		
		public bool horizontal;

        public UIScrollView uiScrollView;

        public UIGrid uiGrid;

		/// <param name="movement">Movement.</param>
		/// <param name="area">Area.</param>
		/// <param name="cellWidth">Cell width.</param>
		/// <param name="cellHeight">Cell height.</param>
		public ScrollView(UIScrollView.Movement movement, UIPanel area, float cellWidth, float cellHeight)
		{
			this.gameObject = area.gameObject;
			this.movement = movement;
			this.width = area.width;
			this.height = area.height;
			this.cellHeight = cellHeight;
			this.cellWidth = cellWidth;
			
			// Only Horizontal and Vertical set a flag. Any other movement leaves both false, so
			// GetViewItemCount returns 0 and the grid arrangement is not changed.
			if(UIScrollView.Movement.Horizontal == movement)
			{
				this.horizontal = true;
			}
			
			if(UIScrollView.Movement.Vertical == movement)
			{
				this.vertical = true;
			}
			
			// AddMissingComponent reuses components that are already there, so building a handle
			// twice on the same panel does not stack duplicates.
			var panel = NGUITools.AddMissingComponent<UIPanel>(this.gameObject);
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			// The clip region is centred on the panel's origin and is the same size as the panel,
			// so its top edge is at height/2.
			panel.baseClipRegion = new Vector4(0, 0, this.width, this.height);
			panel.clipSoftness = new Vector2(4, 4);
            panel.clipOffset = Vector2.zero;

            UIScrollView scrollView = NGUITools.AddMissingComponent<UIScrollView>(this.gameObject);
            scrollView.movement = movement;
            scrollView.contentPivot = UIWidget.Pivot.TopLeft;
            this.uiScrollView = scrollView;

            // The listener gets the same cell sizes, axis flags and scroll view, so it can relate
            // scroll position to cells and to any registered slider.
            UIScrollViewListener listener = NGUITools.AddMissingComponent<UIScrollViewListener>(this.gameObject);
            listener.cellHeight = this.cellHeight;
            listener.cellWidth = this.cellWidth;
            listener.horizontal = this.horizontal;
            listener.vertical = this.vertical;
            listener.uiScrollView = scrollView;

            UIDragScrollView dragScrollView = NGUITools.AddMissingComponent<UIDragScrollView>(this.gameObject);
            dragScrollView.scrollView = scrollView;


            GameObject uiGridObj;

            // Reuses the first UIGrid found under the panel and creates a new object only when
            // none exists. Both cases are then reparented, renamed and reset alike.
            if (this.gameObject.GetComponentInChildren<UIGrid>())
            {
                uiGridObj = this.gameObject.GetComponentInChildren<UIGrid>().gameObject;
            }
            else
            {
                uiGridObj = new GameObject();
            }

            uiGridObj.transform.parent = area.transform;
            uiGridObj.layer = LayerMask.NameToLayer("UI");
            uiGridObj.name = "UIGrid";

            uiGridObj.transform.localScale = Vector3.one;
            // Putting the grid at height/2 aligns it with the top edge of the clip region, and the
            // TopLeft pivot makes rows grow downward from there.
            Vector3 uiGridPos = new Vector3(0, height * 0.5f, 0);
            uiGridObj.transform.localPosition = uiGridPos;

            UIGrid uiGrid = NGUITools.AddMissingComponent<UIGrid>(uiGridObj);
            uiGrid.cellWidth = cellWidth;
            uiGrid.cellHeight = cellHeight;
            uiGrid.pivot = UIWidget.Pivot.TopLeft;

            // The grid is arranged along the axis the list scrolls in.
            if (this.horizontal)
            {
                uiGrid.arrangement = UIGrid.Arrangement.Horizontal;
            }

            if (this.vertical)
            {
                uiGrid.arrangement = UIGrid.Arrangement.Vertical;
            }

            this.uiGrid = uiGrid;
		}

		/// <returns>The view item count.</returns>
		public int GetViewItemCount()
		{
			// Counts only whole cells that fit. For example, a width of 400 with a cellWidth of
			// 120 gives 3.
			if(this.horizontal)
			{
				return (int)(width / cellWidth);
			}
			
			if(this.vertical)
			{
				return (int)(height / cellHeight);
			}
			
			return 0;
		}

		/// <returns>The item count.</returns>
		public int GetItemCount()
		{
			// The Unity null check makes this 0 once the scroll view component is gone. Otherwise
			// the count is the number of grid children.
			if (this.uiScrollView)
			{
				return this.uiGrid.transform.childCount;
			}

			return 0;
		}

		/// <param name="horizontal">If set to <c>true</c> horizontal.</param>
		/// <param name="slider">Slider.</param>
		public void RegisterSlider(bool horizontal, UISlider slider)
		{
			this.gameObject.GetComponent<UIScrollViewListener>().RegisterSlider(horizontal, slider);
		}

        public void ChangeContentPivot(UIWidget.Pivot contentPivot)
        {
            if (!this.uiScrollView)
            {
                return;
            }

            this.uiScrollView.contentPivot = contentPivot;
        }

		/// <param name="item">Item.</param>
		public void AddScrollViewItem(GameObject item)
		{
			if(item != null)
			{
				// Scale and position are reset before Reposition, so the grid lays the item out
				// from a known state.
				item.transform.parent = this.uiGrid.transform;
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;
				this.uiGrid.Reposition();
			}
		}

		/// <param name="index">Index.</param>
		public GameObject GetItem(int index)
		{
			// Indexes at or past the child count give null instead of reaching GetChild.
			if(index >= this.GetItemCount())
			{
				return null;
			}
			
			return this.uiGrid.transform.GetChild(index).gameObject;
		}
	}
	
	/// <summary>
	/// A null handle is ignored here, while GetItemCount below calls straight through.
	/// </summary>
	public static void ChangeContentPivot(ScrollView scrollView, UIWidget.Pivot contentPivot)
	{
		if(scrollView == null)
		{
			return ;
		}
		scrollView.ChangeContentPivot(contentPivot);
	}

	public static ScrollView CreateScrollViewPanel(UIScrollView.Movement movement, UIPanel widgetShowArea, float cellWidth, float cellHeight)
	{
		return new ScrollView(movement, widgetShowArea, cellWidth, cellHeight);
	}

	public static int GetItemCount(ScrollView scrollView)
	{
		return scrollView.GetItemCount();
	}

	public static void AddScrollViewItem(GameObject item, ScrollView scrollView)
	{
		// A null item is ignored here as well as in the handle's own method.
		if(item != null)
		{
			scrollView.AddScrollViewItem(item);
		}
	}

}
