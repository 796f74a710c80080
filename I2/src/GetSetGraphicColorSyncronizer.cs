/*
 * Switches a Graphic between two uPalette color synchronizers by enabling exactly one of them,
 * chosen by the selected flag.
 */
using UnityEngine;
using UnityEngine.UI;
using uPalette.Runtime.Core.Synchronizer.Color;

public class GetSetGraphicColorSyncronizer : MonoBehaviour
{
    public ColorSynchronizer<Graphic> Selected;
    public ColorSynchronizer<Graphic> Unselected;

    public void SwitchSelectedState(bool selected)
    {
        Selected.enabled = selected;
        Unselected.enabled = !selected;
    }
}
