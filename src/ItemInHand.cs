using UnityEngine;

public class ItemInHand : MonoBehaviour
{
	protected bool isOn = false;
	
	public Transform parentTransform;
	
	// Use this for initialization
	void Start () 
	{
		// At start the item is reparented and snapped to the parent's pivot.
		transform.SetParent(parentTransform);
		transform.localPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public virtual void On() 
	{ 
		isOn = true;
	}
	
	public virtual void Off() 
	{ 
		isOn = false;
	}
}
