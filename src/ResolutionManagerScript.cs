/*
 * Picks one of two stored layouts for listed UI objects from the main camera's aspect ratio.
 * SetResolution chooses the branch, and each branch applies the matching scale and anchored
 * position to every entry. Aspect ratios of 1.5 or more, such as 16:9 (1.78) or 3:2 (1.5), get the
 * "others" values, and narrower screens such as 4:3 (1.33) get the iPad values.
 */
using UnityEngine;
using System.Collections.Generic;
using BE;

[System.Serializable]
public class ObjectsToReposition
{
    public GameObject theObject;
    public Vector2 PosForIPad;
    public Vector2 PosForOthers;
}
[System.Serializable]
public class ObjectsToResize
{
    public GameObject theObject;
    public float scaleForIPad;
    public float scaleForOthers;
}
public class ResolutionManager : MonoBehaviour
{

    float screenHeight;
    float screenWidth;

    public List<ObjectsToReposition> listOfObjectsToReposition;
    public List<ObjectsToResize> listOfObjectsToResize;

    public void SetResolution()
    {
        // The 1.7 and 1.5 checks lead to the same layout, so in effect only whether the aspect is
        // below 1.5 matters.
        if (Camera.main.aspect >= 1.7)
        {
            SetForOtherResolutions();
        }
        else if (Camera.main.aspect >= 1.5)
        {
            SetForOtherResolutions();
        }
        else
        {
            SetThingsForIPAD();
        }
    }

    void SetThingsForIPAD()
    {
        for (int i = 0; i < listOfObjectsToResize.Count; i++)
        {
            // Scale is uniform in x and y, and z is set to 0.
            listOfObjectsToResize[i].theObject.GetComponent<RectTransform>().localScale =
               new Vector3(listOfObjectsToResize[i].scaleForIPad, listOfObjectsToResize[i].scaleForIPad, 0);
        }
        // Only the iPad branch moves the slot markers to x = -455 and 455; the other branch leaves
        // them as they are.
        SlotGame.instance.LeftMarkerXPos = -455;
        SlotGame.instance.RightMarkerXPos = 455;

        for (int i = 0; i < listOfObjectsToReposition.Count; i++)
        {
            listOfObjectsToReposition[i].theObject.GetComponent<RectTransform>().anchoredPosition =
               Helper.ToVec3(listOfObjectsToReposition[i].PosForIPad);
        }
    }
    void SetForOtherResolutions()
    {
        for (int i = 0; i < listOfObjectsToResize.Count; i++)
        {
            listOfObjectsToResize[i].theObject.GetComponent<RectTransform>().localScale =
                new Vector3(listOfObjectsToResize[i].scaleForOthers, listOfObjectsToResize[i].scaleForOthers, 0);
        }
        for (int i = 0; i < listOfObjectsToReposition.Count; i++)
        {
            listOfObjectsToReposition[i].theObject.GetComponent<RectTransform>().anchoredPosition =
               Helper.ToVec3(listOfObjectsToReposition[i].PosForOthers);
        }
    }
}
