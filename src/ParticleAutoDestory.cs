using UnityEngine;

/// <summary>
/// Destroys its object once the attached ParticleSystem is no longer alive. Without a
/// ParticleSystem the object stays.
/// </summary>
public class ParticleAutoDestory : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	  if(gameObject.GetComponent<ParticleSystem>() == null)return;
	  if (!gameObject.GetComponent<ParticleSystem>().IsAlive())
        Destroy(gameObject);
	}
}
