/*
 * Supplies pages by index along with their count and spacing, and takes pages back.
 */
using UnityEngine;

public interface IPageProvider
{
	float GetSpacing();
	int GetNumberOfPages();
	RectTransform ProvidePage(int index);
	void RemovePage(int index, RectTransform page);
}
