/*
 * Shrinks a label's font size by one point per frame while the label is taller than _limitSize,
 * then marks the owning BarItem dirty.
 */
using UnityEngine;

public class ResizeTextWhenIsNeeded : MonoBehaviour
{
	private void Start()
	{
		if (this.label != null)
		{
			this._fontSize = this.label.fontSize;
		}
	}

	private void Update()
	{
		if (this.label != null && this.label.localSize.y > this._limitSize && this._fontSize >= this._fontMinSize)
		{
			// The check runs before the decrement, so a size of 18 can still drop to 17.
			this._fontSize--;
			this.label.fontSize = this._fontSize;
			Debug.Log("el nuevo tamaño es " + this.label.fontSize);
			if (this.barItem != null)
			{
				this.barItem.Dirt();
			}
		}
	}

	public UILabel label;

	public BarItem barItem;

	private int _fontSize;

	public int _limitSize = 140;

	private int _fontMinSize = 18;
}
