/*
 * Event carrying a package name and a list of DLC entries.
 */
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetGroupEvent : CustomEvent
{
    public string packageName;
    public List<DLC> DLCList = new List<DLC>();
}
