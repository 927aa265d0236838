using UnityEngine;

public class Shell : MonoBehaviour
{
	private Rigidbody m_body;
	public Rigidbody body { get { return m_body; } }

	private Tank m_parent;

	void Awake()
	{
		m_body = GetComponent<Rigidbody>();
	}

	/// <summary>
	/// Remembers the tank that fired this shell.
	/// </summary>
	public void SetParent(Tank tank)
	{
		m_parent = tank;
	}

	void OnCollisionEnter(Collision collision)
	{
		Tank tank = collision.gameObject.GetComponent<Tank>();
		if (tank != null && tank != m_parent)
		{
			tank.SetLastHitBy(m_parent);
		}
	}
}
