using UnityEngine;

public class ShellCollectable : MonoBehaviour
{
	public void DisableCollider()
	{
		GetComponent<Collider>().enabled = false;
	}
}
