/*
 * Pairs a material property name with a color value.
 */
using UnityEngine;

public class MatProperty
{
	public string propertyName;
	public Color color;
	
	public MatProperty(string pName,Color pColor)
	{
		propertyName = pName;
		color = pColor;
	}
}
