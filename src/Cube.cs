using UnityEngine;

public class Cube : MonoBehaviour
{
	private MeshRenderer m_meshRenderer;
	public MeshRenderer meshRenderer { get { return m_meshRenderer; } }

	void Awake()
	{
		m_meshRenderer = GetComponent<MeshRenderer>();
	}
}
