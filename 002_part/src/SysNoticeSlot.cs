/*
 * A class with no fields or behaviour beyond its public parameterless constructor.
 */
using UnityEngine;

public class SysNoticeSlot
{
    public SysNoticeSlot() { }
}
