/*
 * Extends the TextMeshPro dropdown so listeners learn, through OnShow, each time it is opened by
 * pointer click or by submit.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;


public class DropDownListTMP : TMP_Dropdown
{
    public event Action OnShow;

    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);
        OnShow?.Invoke();

    }

    public override void OnPointerClick(PointerEventData eventData) {
        base.OnPointerClick(eventData);
        OnShow?.Invoke();
    }
}
