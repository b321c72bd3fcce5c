/*
 * Tracks which cards a touch has picked and, when the first touch ends, moves them and reports
 * them to the game root. Cards arrive through CardDown or, while isDragging is set, DragEnter;
 * each picked transform goes into pickedCards with its name parsed to an int in cardlists, and its
 * first child is shown. Update polls the first touch each frame: movement turns dragging on, and
 * an ended or canceled touch runs CardChange and then empties both lists.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so with several instances the last one to wake is the one reachable here.
    /// </summary>
    public static SelectManager Instance;
    private List<Transform> pickedCards = new List<Transform>();
    //选中卡的ID集合
    private List<int> cardlists = new List<int>();

    private float orginPosY = 0.0f;
    private float changePos = 34f;
    private bool isDragging = false;

    private bool flg2 = false;



    public void CardDown(Transform mTransform)
    {
        // Nothing checks for duplicates here, so two calls for one card list it twice; the card's
        // name must parse as an int or int.Parse throws.
        pickedCards.Add(mTransform);
        cardlists.Add(int.Parse(mTransform.name));
        mTransform.GetComponent<CardMove>().SetGameObjActive(true);
        Debug.Log("当前点击起来的卡组为" + pickedCards.Count);
        flg2 = true;
    }


    public void CardDwom(Transform a)
    {
        pickedCards.Add(a);
        cardlists.Add(int.Parse(a.name));
        a.GetComponent<CardMove>().SetGameObjActive(true);
        Debug.Log("当前点击起来的卡组为" + pickedCards.Count);
        flg2 = true;
    }


    /// <summary>
    /// 拖放出卡牌
    /// </summary>
    public void DragEnter(Transform a)
    {
        Debug.Log("当前拖拽状态" + isDragging);
        // Outside a drag this does nothing, so entering cards before the finger has moved picks
        // none.
        if (isDragging)
        {
            //不存在加入，存在则减掉
            if (!pickedCards.Contains(a))
            {
                pickedCards.Add(a);
                cardlists.Add(int.Parse(a.name));
                a.GetComponent<CardMove>().SetGameObjActive(true);
            }
            else
            {
                // Re-entering an already picked card removes the most recent pick, not necessarily
                // that card: with A then B picked, entering A again drops B.
                pickedCards[pickedCards.Count - 1].GetComponent<CardMove>().SetGameObjActive(false);
                pickedCards.RemoveAt(pickedCards.Count - 1);
                cardlists.RemoveAt(cardlists.Count - 1);
            }
        }
    }

    public void DragCard(Transform a)
    {
        Debug.Log("当前拖拽状态" + isDragging);
        if (isDragging)
        {
            //不存在加入，存在则减掉
            if (!pickedCards.Contains(a))
            {
                pickedCards.Add(a);
                cardlists.Add(int.Parse(a.name));
                a.GetComponent<CardMove>().SetGameObjActive(true);
            }
            else
            {
                pickedCards[pickedCards.Count - 1].GetComponent<CardMove>().SetGameObjActive(false);
                pickedCards.RemoveAt(pickedCards.Count - 1);
                cardlists.RemoveAt(cardlists.Count - 1);
            }
        }
        
    }

    private void Start()
    {
        pickedCards = new List<Transform>();
        isDragging = false;
        pickedCards.Clear();
    }

    void CardUp()
    {
        pickedCards = new List<Transform>();
        isDragging = false;
        pickedCards.Clear();
    }

    /// <summary>
    /// Same touch handling as Update, except that cardlists is left as it is when a touch ends.
    /// </summary>
    void Check()
    {
        if (UnityEngine.Input.touchCount == 0)
        {
            return;
        }
        if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved)   //触屏移动
        {
            isDragging = true;
        }

        else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended)      //触屏结束
        {
            isDragging = false;
            CardChange();
            pickedCards.Clear();
        }
        else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Canceled)   //触屏取消
        {
            isDragging = false;
            CardChange();
            pickedCards.Clear();
        }
    }

    void Update()
    {
        if (UnityEngine.Input.touchCount == 0)
        {
            return;
        }
        // Only the first touch is read; Began and Stationary phases leave isDragging as it was.
        if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved)   //触屏移动
        {
            isDragging = true;
        }

        else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Ended)      //触屏结束
        {
            isDragging = false;
            // CardChange must run before the clears because it moves and reports the cards still
            // held in pickedCards.
            CardChange();
            pickedCards.Clear();
            cardlists.Clear();
        }
        else if (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Canceled)   //触屏取消
        {
            isDragging = false;
            CardChange();
            pickedCards.Clear();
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
        for (var i = 0; i < pickedCards.Count; i++)
        {
            // Exact comparison: a card at y 0 rises to 34, and a card at any other y, including
            // one still mid-tween, returns to 0, each over 0.3 seconds.
            float a = pickedCards[i].localPosition.y == orginPosY ? changePos : orginPosY;
            pickedCards[i].DOLocalMoveY(a, 0.3f);
            pickedCards[i].GetComponent<CardMove>().SetGameObjActive(false);
        }
        // Runs on every ended or canceled touch, so the root can receive an empty list.
        UIGame14Root.GetInstance().OnCardsPicked(pickedCards);
    }
    
    /// <summary>
    /// 回归卡组
    /// </summary>
    private void CardChange2()
    {
        // Same moves and hiding as CardChange, but nothing is reported to the game root.
        flg2 = false;
        for (var i = 0; i < pickedCards.Count; i++)
        {
            float a = pickedCards[i].localPosition.y == orginPosY ? changePos : orginPosY;
            pickedCards[i].DOLocalMoveY(a, 0.3f);
            pickedCards[i].GetComponent<CardMove>().SetGameObjActive(false);
        }
    }
}
