/*
 * Extensions over a layout group's direct children: list all of them or only the active ones,
 * activate the first cellsCount, and reparent an object under the group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class UILayoutGroupExt 
{
    public static RectTransform[] GetAllChildList(this LayoutGroup layoutGroup)
    {
        var childsCount = layoutGroup.transform.childCount;
        var rectTransforms = new RectTransform[childsCount];
        for (var index = 0; index < layoutGroup.transform.childCount; index++)
            rectTransforms[index] = layoutGroup.transform.GetChild(index) as RectTransform;
        return rectTransforms;
    }
    
    public static RectTransform[] GetActiveCells(this LayoutGroup layoutGroup)
    {
        var activeCellsList = new List<RectTransform>();

        foreach (Transform cell in layoutGroup.transform)
        {
            // activeSelf reads the child's own flag, not whether its parents are active.
            if (cell.gameObject.activeSelf)
                activeCellsList.Add(cell as RectTransform);
        }

        return activeCellsList.ToArray();
    }

    public static void SetupCellsCount(this LayoutGroup layoutGroup, int cellsCount)
    {
        var childCount = layoutGroup.transform.childCount;
        
        for (int index = 0; index < childCount; index++) 
            layoutGroup.transform.GetChild(index).gameObject.SetActive(index < cellsCount);
    }

    public static GameObject AddChild(this LayoutGroup layoutGroup, GameObject gObj)
    {
        gObj.transform.SetParent(layoutGroup.transform);
        // SetParent keeps world position by default, so scale and local position are reset to sit
        // at the group's origin.
        gObj.transform.localScale = Vector3.one;
        gObj.transform.localPosition = Vector3.zero;
        return gObj;
    }
}
