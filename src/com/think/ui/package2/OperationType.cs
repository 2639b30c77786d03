/*
 * Integer operation codes one to eight; none is zero, so a default value matches no member.
 */
using UnityEngine;


namespace com.think.ui.package2
{
    public enum OperationType:int
    {
        Event_Use = 1,
        Event_Wear = 2,
        Event_Off = 3,
        Event_Del = 4,
        Event_Up = 5,
        Event_Replace = 6,
        Event_Buy = 7,
        Event_Buy2 = 8
    }
}
