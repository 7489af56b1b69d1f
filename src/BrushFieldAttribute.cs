/*
 * Unity property attribute holding two boolean flags, both false unless the two-argument
 * constructor sets them.
 */
using System;
using UnityEngine;

[Serializable]
public partial class BrushFieldAttribute : PropertyAttribute
{
    public bool hideAlias;
    public bool showMaster;

    /// <summary>
    /// The parameterless form leaves both flags at their default of false.
    /// </summary>
    public BrushFieldAttribute()
    {
    }

    public BrushFieldAttribute(bool hideAlias,bool showMaster)
    {
        this.hideAlias = hideAlias;
        this.showMaster = showMaster;
    }
}
