using UnityEngine;
using UnityEngine.UI;

public class AutoPickRow : MonoBehaviour
{
	public RectTransform rectContent;

	public RectTransform[] itemOnContent;

	public Scrollbar scrollBar;

	public ScrollRect scrollView;

	public RectTransform viewPort;

	private Vector3 targetPicking;

	private bool up;

	private bool isChange;

	private bool isPicked;

	private float lastValue;

	private float sizeOfView;

	private float scrollVelocity;

	private void Start()
	{
		lastValue = scrollBar.value;
		targetPicking = Vector3.zero;
		sizeOfView = viewPort.rect.height;
	}

	private void Update()
	{
		// Speed is measured in scrollbar value units per second, and the scrollbar value runs from
		// 0 to 1.
		scrollVelocity = (scrollBar.value - lastValue) / Time.deltaTime;
		lastValue = scrollBar.value;
		if (Input.GetMouseButtonDown(0))
		{
			isPicked = false;
		}
		if (Input.GetMouseButton(0))
		{
			if (scrollVelocity != 0f)
			{
				// A frame with no movement keeps the previous direction.
				up = scrollVelocity > 0f;
			}
		}
		else
		{
			if (Input.GetMouseButtonUp(0))
			{
				isChange = true;
			}
			// Once a target is chosen, isPicked makes AutoPickItem return at once, so the target
			// is not recomputed every frame.
			if (isChange && Mathf.Abs(scrollVelocity) < 0.3f)
			{
				AutoPickItem();
			}
			if (isPicked)
			{
				// Each frame covers about 3 * deltaTime of the remaining gap, so the motion slows
				// as it nears the target.
				rectContent.anchoredPosition = Vector3.Lerp(rectContent.anchoredPosition, targetPicking, 3f * Time.deltaTime);
			}
		}
	}

	public void AutoPickItem()
	{
		if (isPicked)
		{
			return;
		}
		scrollView.StopMovement();
		if (scrollBar.value == 1f)
		{
			PickItem(0);
			return;
		}
		if (scrollBar.value == 0f)
		{
			// Walks back from the last row, subtracting active row heights from the viewport
			// height. With a 300-unit view and five 100-unit rows, the space drops to -100 at row
			// 1, so row 2 is picked.
			float spaceLeft = sizeOfView;
			int row = itemOnContent.Length - 1;
			while (row >= 0)
			{
				if (itemOnContent[row].gameObject.activeInHierarchy)
				{
					spaceLeft -= itemOnContent[row].rect.height;
				}
				if (spaceLeft >= 0f)
				{
					row--;
					continue;
				}
				PickItem(row + 1);
				return;
			}
			PickItem(0);
		}
		else if (up)
		{
			if (scrollBar.value != 1f)
			{
				// Finds the first row whose bottom edge lies below the content offset. Inactive
				// rows add no height but still count as indices.
				float rowsHeight = 0f;
				for (int i = 0; i < itemOnContent.Length; i++)
				{
					if (itemOnContent[i].gameObject.activeInHierarchy)
					{
						rowsHeight += itemOnContent[i].rect.height;
					}
					if (rectContent.anchoredPosition.y < rowsHeight)
					{
						PickItem(i);
						break;
					}
				}
			}
		}
		else
		{
			float rowsHeight = 0f;
			for (int j = 0; j < itemOnContent.Length; j++)
			{
				if (itemOnContent[j].gameObject.activeInHierarchy)
				{
					rowsHeight += itemOnContent[j].rect.height;
				}
				if (rectContent.anchoredPosition.y < rowsHeight)
				{
					// Rows of 100 at y = 150 give index 1 (target 100) in the up branch and index
					// 2 (target 200) here.
					PickItem(j + 1);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The target y is the sum of the heights of active rows before index, so index 0 gives 0.
	/// </summary>
	public void PickItem(int index)
	{
		float targetY = 0f;
		for (int i = 0; i < itemOnContent.Length; i++)
		{
			if (i < index)
			{
				if (itemOnContent[i].gameObject.activeInHierarchy)
				{
					targetY += itemOnContent[i].rect.height;
				}
				continue;
			}
			break;
		}
		// Only the y offset changes, and x keeps its current value.
		targetPicking = new Vector3(rectContent.anchoredPosition.x, targetY);
		isPicked = true;
	}
}
