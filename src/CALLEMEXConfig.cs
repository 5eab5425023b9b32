using UnityEngine;

/// <summary>
/// Holds one Inspector flag; isOffScreen only returns it.
/// </summary>
public class CALLEMEXConfig : MonoBehaviour
{
	public bool offScreen;

	public bool isOffScreen(){
		return offScreen;
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
