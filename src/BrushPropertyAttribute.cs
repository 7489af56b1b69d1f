/*
 * Marks a field with two display flags for a property drawer to read; by default the alias and
 * master are both shown.
 */
using UnityEngine;

//---------------------------------
// support for editing properties
//---------------------------------
public sealed class BrushPropertyAttribute : PropertyAttribute
{
	public bool hideAlias;
	public bool showMaster;
	
	public BrushPropertyAttribute(bool hideAlias = false, bool showMaster = true)
	{
		this.hideAlias = hideAlias;
		this.showMaster = showMaster;
	}
}
