/*
 * Keeps this multi-page frame's selected page in a static field starting at 0. Every instance
 * shares it, and it outlasts any single frame.
 */
using UnityEngine;
using UnityEngine.UI;
using CibaLibs;

public class PartWorkshopMsgBox : CibaMultiPageFrame
{
    static int _currentSelect = 0;

    protected override int currentSelect
    {
        get
        {
            return _currentSelect;
        }

        set
        {
            _currentSelect = value;
        }
    }
}
