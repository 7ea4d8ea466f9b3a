using UnityEngine;

public static class TransformUtils
{
	/// <summary>
	/// The component T of the descendant of root at path ("a/b/c").
	/// </summary>
	public static T GetChild<T>(Component root, string path) where T : Component
	{
		return root.transform.Find(path).GetComponent<T>();
	}
}
