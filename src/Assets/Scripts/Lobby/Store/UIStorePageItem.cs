/*
 * Fills one store row from a Unity IAP Product: the chip amount, the store's localized price and
 * currency code, and an icon. It also wires the buy button to report the product id to the caller.
 */
using System;
using String = System.String;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

public class UIStorePageItem : MonoBehaviour {

	[SerializeField] //碎片价值
	Text m_ChipsValueText;

	[SerializeField] //钱价值
	Text m_ChipsMoneyText;

    [SerializeField] //钱单位
    Text m_CurrencyCodeText;

    [SerializeField] //筹码图标
    Image m_ChipsShowImage;

    [SerializeField] //购买按钮
    Button m_BuyButton;

	public void init(string chipsValue, Product p, Action<string> callback, Sprite chipSprite)
	{
		m_ChipsValueText.text = chipsValue;
		m_ChipsMoneyText.text = p.metadata.localizedPrice.ToString();
		m_CurrencyCodeText.text = p.metadata.isoCurrencyCode;
        m_ChipsShowImage.sprite = chipSprite;

        // The click only reaches the callback when one was given and the product has a non-empty
        // id. Otherwise the press does nothing.
        m_BuyButton.onClick.AddListener(() =>
        {
            if (callback != null)
            {
                string prodId = p.definition.id;
                if (!string.IsNullOrEmpty(prodId))
                {
                    callback(prodId);
                }
            }
        });
	}
}
