using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectManager : MonoBehaviour
{
    public static SelectManager Instance;
    private List<Transform> pList = new List<Transform>();
    //选中卡的ID集合
    private List<int> cardlists = new List<int>();

    private float orginPosY = 0.0f;
    private float changePos = 34f;
    private bool flg = false;

    private bool flg2 = false;



    public void CardDown(Transform mTransform)
    {
        pList.Add(mTransform);
        cardlists.Add(int.Parse(mTransform.name));
        mTransform.GetComponent<CardMove>().SetGameObjActive(true);
        Debug.Log("当前点击起来的卡组为" + pList.Count);
        flg2 = true;
    }


    public void CardDwom(Transform a)
    {
        pList.Add(a);
        cardlists.Add(int.Parse(a.name));
        a.GetComponent<CardMove>().SetGameObjActive(true);
        Debug.Log("当前点击起来的卡组为" + pList.Count);
        flg2 = true;
    }


    /// <summary>
    /// 拖放出卡牌
    /// </summary>
    public void DragEnter(Transform a)
    {
        Debug.Log("当前拖拽状态" + flg);
        if (flg)
        {
            //不存在加入，存在则减掉
            if (!pList.Contains(a))
            {
                pList.Add(a);
                cardlists.Add(int.Parse(a.name));
                a.GetComponent<CardMove>().SetGameObjActive(true);
            }
            else
            {
                pList[pList.Count - 1].GetComponent<CardMove>().SetGameObjActive(false);
                pList.RemoveAt(pList.Count - 1);
                cardlists.RemoveAt(cardlists.Count - 1);
            }
        }
    }

    public void DragCard(Transform a)
    {
        Debug.Log("当前拖拽状态" + flg);
        if (flg)
        {
            //不存在加入，存在则减掉
            if (!pList.Contains(a))
            {
                pList.Add(a);
                cardlists.Add(int.Parse(a.name));
                a.GetComponent<CardMove>().SetGameObjActive(true);
            }
            else
            {
                pList[pList.Count - 1].GetComponent<CardMove>().SetGameObjActive(false);
                pList.RemoveAt(pList.Count - 1);
                cardlists.RemoveAt(cardlists.Count - 1);
            }
        }
        
    }

    private void Start()
    {
        pList = new List<Transform>();
        flg = false;
        pList.Clear();
    }

    void CardUp()
    {
        pList = new List<Transform>();
        flg = false;
        pList.Clear();
    }

    void Check()
    {
        if (UnityEngine.Input.touchCount == 0)
        {
            return;
        }
        if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved)   //触屏移动
        {
            flg = true;
        }

        else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended)      //触屏结束
        {
            flg = false;
            CardChange();
            pList.Clear();
        }
        else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Canceled)   //触屏取消
        {
            flg = false;
            CardChange();
            pList.Clear();
        }
    }

    void Update()
    {
        if (UnityEngine.Input.touchCount == 0)
        {
            return;
        }
        if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved)   //触屏移动
        {
            flg = true;
        }

        else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended)      //触屏结束
        {
            flg = false;
            CardChange();
            pList.Clear();
            cardlists.Clear();
        }
        else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Canceled)   //触屏取消
        {
            flg = false;
            CardChange();
            pList.Clear();
            cardlists.Clear();
        }
        
    }

    private void Awake()
    {
        Instance = this;
    }

    private void SetInstance()
    {
        Instance = this;
    }

    //卡牌组回归
    private void CardChange()
    {
        flg2 = false;
        for (var i = 0; i < pList.Count; i++)
        {
            float a = pList[i].localPosition.y == orginPosY ? changePos : orginPosY;
            pList[i].DOLocalMoveY(a, 0.3f);
            pList[i].GetComponent<CardMove>().SetGameObjActive(false);
        }
        UIGame14Root.GetInstance().OnCardsPicked(pList);
    }
    
    /// <summary>
    /// 回归卡组
    /// </summary>
    private void CardChange2()
    {
        flg2 = false;
        for (var i = 0; i < pList.Count; i++)
        {
            float a = pList[i].localPosition.y == orginPosY ? changePos : orginPosY;
            pList[i].DOLocalMoveY(a, 0.3f);
            pList[i].GetComponent<CardMove>().SetGameObjActive(false);
        }
    }
}
