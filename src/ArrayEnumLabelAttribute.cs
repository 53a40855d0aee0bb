using UnityEngine;

/// <summary>
/// Inspector label for an array indexed by an enum: each element is shown under the name of the
/// enum value at its index.
/// </summary>
public class ArrayEnumLabelAttribute : PropertyAttribute
{
	public readonly string[] names;

	public ArrayEnumLabelAttribute(System.Type in_enumType)
	{
		names = System.Enum.GetNames(in_enumType);
	}
}
