/*
 * Panel that holds the drop area and effect objects the witch category shows and resets.
 */
using UnityEngine;
using lib;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class CatPanelWitch : CatPanel, IDropHandler
{
    public GameObject dropArea, correctSlotExplosion, correctClouds;

    public override void OnDrop(PointerEventData eventData)
    {

    }
}
