/*
 * Burning area that lives for lifeTime seconds and damages anything with an IFire component while
 * the two overlap. When the target's FireResistance is zero and it has no Fire among its children,
 * a copy of this fire is attached at the target's origin, so the flames spread to it.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class Fire : MonoBehaviour {

	public float damage;
	private float currentLifeTime = 0;
	public float lifeTime;

	void Start(){
	}

	void Update () 
	{
		currentLifeTime += Time.deltaTime;
		if (lifeTime < currentLifeTime) {
			Destroy(gameObject);
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.GetComponent<IFire> () != null) {
			other.gameObject.GetComponent<IFire>().DealFireDamage(damage);
			// The child check stops a target from collecting more than one fire.
			if(other.gameObject.GetComponent<IFire>().FireResistance == 0 && other.transform.GetComponentsInChildren<Fire>().Length == 0)
			{
				GameObject fire = Instantiate(gameObject, Vector3.zero, Quaternion.identity);
				fire.transform.SetParent(other.gameObject.transform);
				fire.transform.localPosition = Vector3.zero;
			}
		}
	}
}
