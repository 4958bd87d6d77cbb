/*
 * Names the drawing modes; Default is zero and the others follow in order.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;




namespace EvlaTix
{
    public enum DrawMode
    {
        Default = 0,
        CustomBrush,
        FloodFill,
        Pattern
    }
}
