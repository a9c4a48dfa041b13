/*
 * Serializable save record for HangPerson that adds nothing to BaseActivitySave.
 */
using System;
using UnityEngine;

namespace lib
{
    [Serializable]
    public class HangPersonSave : BaseActivitySave
    {
        
    }
}
