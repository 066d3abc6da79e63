using UnityEngine;

/// <summary>
/// Marks a serialized field that the inspector shows but does not let you edit.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}
