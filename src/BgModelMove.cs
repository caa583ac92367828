/*
 * Scrolls a ring of seven background figures sideways. Start places the children in a row 3.5
 * units apart and derives the wrap bounds. Update moves any figure past a bound to the other end
 * of the row, then sets each near figure's height by how close its x is to zero. ModelMove tweens
 * the parent by whole spacings and snaps it to a multiple of the spacing when the tween ends.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BgModelMove : MonoBehaviour {
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is null while the object is disabled.
    /// </summary>
    public static BgModelMove Instance;
    List<GameObject> bgModelList;
    float itemHorizontalSpace = 3.5f;
    float itemHorizontalSpaceOffset = 0.6f;
    /// <summary>
    /// Update leaves figures at world |x| of 15 or more at their last height.
    /// </summary>
    float maxScaleDistance = 15f;
    float minShift;
    float maxShift;
    GameObject bgModel0;
    GameObject bgModel1;
    GameObject bgModel2;
    GameObject bgModel3;
    GameObject bgModel4;
    GameObject bgModel5;
    GameObject bgModel6;


    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }


    void Start () {
        bgModelList = new List<GameObject>();
        bgModel0 = transform.Find("ren").gameObject;
        bgModel1 = transform.Find("ren (1)").gameObject;
        bgModel2 = transform.Find("ren (2)").gameObject;
        bgModel3 = transform.Find("ren (3)").gameObject;
        bgModel4 = transform.Find("ren (4)").gameObject;
        bgModel5 = transform.Find("ren (5)").gameObject;
        bgModel6 = transform.Find("ren (6)").gameObject;

        bgModelList.Add(bgModel0);
        bgModelList.Add(bgModel1);
        bgModelList.Add(bgModel2);
        bgModelList.Add(bgModel3);
        bgModelList.Add(bgModel4);
        bgModelList.Add(bgModel5);
        bgModelList.Add(bgModel6);

        for (int i = 0; i < bgModelList.Count; i++)
        {
            // World x runs 0.6, 4.1, 7.6 and so on up to 21.6 for the seven figures; z is fixed at
            // 3.6.
            bgModelList[i].transform.position = new Vector3(i * itemHorizontalSpace + itemHorizontalSpaceOffset, 0f, 3.6f);
        }
        // Count is 7 (odd): the bounds are half a space past the outer figures, -12.25 to 12.25,
        // so they span the whole row, 7 * 3.5.
        if (bgModelList.Count % 2 == 0)
        {
            minShift = -bgModelList.Count / 2 * itemHorizontalSpace;
            maxShift = (bgModelList.Count / 2 - 1) * itemHorizontalSpace;
        }
        else
        {
            minShift = -(bgModelList.Count / 2 + 0.5f) * itemHorizontalSpace;
            maxShift = (bgModelList.Count / 2 + 0.5f) * itemHorizontalSpace;
        }

    }


    // Update is called once per frame
    void Update () {
        // A figure past minShift is placed one spacing right of its list predecessor, with figure
        // 0 using the last one. A figure past maxShift is placed one spacing left of its
        // successor, with the last using figure 0. Example: figure 0 at -12.3 moves to figure 6's
        // x plus 3.5.
        for (int i = 0; i < bgModelList.Count; i++)
        {
            if (bgModelList[i].transform.position.x < minShift)
            {
                int pos = i == 0 ? bgModelList.Count - 1 : i - 1;
                bgModelList[i].transform.position = new Vector3(bgModelList[pos].transform.position.x + itemHorizontalSpace, bgModelList[i].transform.position.y, bgModelList[i].transform.position.z);
            }
            else if (bgModelList[i].transform.position.x > maxShift)
            {
                int pos = i == bgModelList.Count - 1 ? 0 : i + 1;
                bgModelList[i].transform.position = new Vector3(bgModelList[pos].transform.position.x - itemHorizontalSpace, bgModelList[i].transform.position.y, bgModelList[i].transform.position.z);
            }

        }
        for (int i = 0; i < bgModelList.Count; i++)
        {
            // Height falls linearly with |x|: x 0 gives y 1 and x 7.5 gives 0.5. Only local y and
            // z are written, so the wrapped x from the loop above is kept.
            float distance = Mathf.Abs(bgModelList[i].transform.position.x);
            if (distance < maxScaleDistance)
            {
                float scaleFactor = Mathf.Clamp(1 - distance / maxScaleDistance, 0, 1);
                bgModelList[i].transform.localPosition = new Vector3(bgModelList[i].transform.localPosition.x, scaleFactor, 3.6f);
            }
        }
    }
    /// <summary>
    /// moveSize counts spacings and its sign sets the direction. The 0.5 second tween ends with a
    /// snap that truncates toward zero, so 6.9 becomes 3.5 and -6.9 becomes -3.5.
    /// </summary>
    public void ModelMove(int moveSize)
    {
        transform.DOMoveX(transform.position.x + moveSize * itemHorizontalSpace, 0.5f).OnComplete(()=> {
            transform.position = new Vector3((int)(transform.position.x / itemHorizontalSpace) * itemHorizontalSpace, transform.position.y, transform.position.z);
        });
    }
}
