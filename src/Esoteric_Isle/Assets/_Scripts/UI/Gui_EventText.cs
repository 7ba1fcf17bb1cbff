using UnityEngine;

/// <summary>
/// Each of these three components has empty Start and Update methods, so attaching one has no
/// effect.
/// </summary>
public class EventTextHighlight : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

public class EventTextNumTicker : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

public class OnSetDoEventText : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
