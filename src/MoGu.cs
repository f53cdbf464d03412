using UnityEngine;

/// <summary>
/// Announces itself when it appears so a warning marker follows it; once the run has passed it,
/// it goes, and its marker with it.
/// </summary>
public class MoGu : MonoBehaviour {

	public GameObject WaringItem;

	void Start()
	{
		Events evt = new Events(Events.ON_WARING_EVENT);
		evt.arguments.Add("Target", gameObject);
		EventManager.instance.dispatchEvent(evt);
	}

	void Update()
	{
		if (Camera.main.WorldToScreenPoint(transform.position).x < -50)
		{
			if (WaringItem != null)
				Destroy(WaringItem);
			Destroy(gameObject);
		}
	}
}
