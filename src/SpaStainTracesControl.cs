using UnityEngine;
/// <summary>
/// Finds the tagged head and body models once at start. FindWithTag returns null when no object has
/// the tag.
/// </summary>
public class SpaStainTracesControl : MonoBehaviour {

	private GameObject mHead;
	private GameObject mBody;

	// Use this for initialization
	void Start () {
		mHead = GameObject.FindWithTag("Head_Model");
		mBody = GameObject.FindWithTag("Body_Model");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
