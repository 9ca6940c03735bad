/*
 * Thrown bottle that, on its first collision, spawns the fire prefab where it is, plays its clip
 * at that point and destroys itself.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class MolotovBottle : MonoBehaviour {

	private AudioSource audioSource;
	public GameObject firePrefab;
	void Start () 
	{
		audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter(Collision other)
	{
		Instantiate(firePrefab, transform.position, Quaternion.identity);
		// PlayClipAtPoint plays through its own temporary source, so the sound outlives the
		// destroyed bottle.
		AudioSource.PlayClipAtPoint(audioSource.clip, transform.position);
		Destroy (gameObject);
	}
}
