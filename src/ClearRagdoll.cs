/*
 * Editor context-menu tool that removes every Joint, Rigidbody and Collider from the object and
 * its children.
 */
using UnityEngine;

public class ClearRagdoll : MonoBehaviour {
	
	[ContextMenu("Clear")]
	private void Clear()
	{
		var joints = GetComponentsInChildren<Joint>();
		var rigidbodies = GetComponentsInChildren<Rigidbody>();
		var colliders = GetComponentsInChildren<Collider>();
		// Joints go first because each Joint requires a Rigidbody, and Unity will not remove a
		// Rigidbody while a Joint still depends on it.
		ClearComponents(joints);
		ClearComponents(rigidbodies);
		ClearComponents(colliders);
	}


	private void ClearComponents(Component[] array)
	{
		for (var i = array.Length - 1; i >= 0; i--)
		{
			DestroyImmediate(array[i]);
		}
	}
}
