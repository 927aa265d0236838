/*
 * Runs one tank's physics, firing, shell pickups, death and growth, with subclasses calling
 * MoveInDirection and FireShell. Game events reset the tank, place it on a spawn point and let it
 * move. Touching the death zone kills it, grows whoever hit it and reports the death. Tanks sort
 * with living and higher-level ones first.
 */
using Core.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tank : BaseBehaviour, System.IComparable<Tank>
{
	const float ANGLE_LIMIT = 50.0f;

	[SerializeField]
	protected Transform m_turret;

	[SerializeField]
	private Transform m_shellFirerer;

	public Color color;

	private Rigidbody m_body;
	public Rigidbody body { get { return m_body; } }
	private List<ShellCollectable> m_shells = new List<ShellCollectable>();

	private bool m_fired;
	private int m_numShells;
	public int numShells { get { return m_numShells; } }

	private bool m_dead;

	protected string m_name = string.Empty;

	private Tank m_lastHit;
	public Tank lastHit { get { return m_lastHit; } }

	/// <summary>
	/// The player who hit this tank in the last three seconds, credited on death alongside the last
	/// hitter.
	/// </summary>
	private Tank m_player;
	private float m_playerHitTime;

	private float m_level;
	/// <summary>
	/// One above the internal level, so a fresh tank counts as 1.
	/// </summary>
	public float level { get { return m_level + 1; } }
	private float m_startDrag;
	private float m_startAngularDrag;

	protected bool m_started;
	protected bool m_floorContact;

	public virtual bool IsPlayer() { return false; }
	public bool IsDead() { return m_dead; }
	public string GetName() { return m_name; }

	public void SetLastHitBy(Tank lastHit)
	{
		m_lastHit = lastHit;
		if(m_lastHit.IsPlayer())
		{
			m_player = lastHit;
			m_playerHitTime = Time.time;
			StartCoroutine(ClearPlayer(m_playerHitTime));
		}
	}

	IEnumerator ClearPlayer(float hitTime)
	{
		yield return new WaitForSeconds(3.0f);
		// Only the latest hit clears the player; a coroutine from an older hit finds a newer time
		// and leaves the field alone.
		if (hitTime == m_playerHitTime)
		{
			m_player = null;
		}
	}

	public virtual void SizeUp(Tank tank)
	{
		// Grows by half the victim's level. After a kill between two fresh tanks the winner has
		// internal level 0.5, level 1.5 and scale 1.25.
		m_level += tank.level * 0.5f;
		transform.localScale = Vector3.one + Vector3.one * m_level * 0.5f;
	}

	protected override void Awake()
	{
		base.Awake();

		m_body = GetComponent<Rigidbody>();
		m_startDrag = body.drag;
		m_startAngularDrag = body.angularDrag;
		GameEvents.StartGame += StartGame;
		GameEvents.ResetGame += ResetGame;
		GameEvents.TerrainGenerated += TerrainGenerated;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		GameEvents.StartGame -= StartGame;
		GameEvents.ResetGame -= ResetGame;
		GameEvents.TerrainGenerated -= TerrainGenerated;
	}

	private void TerrainGenerated()
	{
		transform.position = TerrainGenerator.Instance.PopSpawnPoint();
	}

	protected virtual void StartGame()
	{
		m_started = true;
	}

	protected virtual void ResetGame()
	{
		m_level = 0;
		m_lastHit = null;
		m_player = null;
		m_started = false;
		m_dead = false;
		m_fired = false;
		gameObject.SetActive(true);
		transform.rotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		body.drag = m_startDrag;
		body.angularDrag = m_startAngularDrag;
		body.velocity = Vector3.zero;
	}

	protected override void Update()
	{
		base.Update();

		// Clamps height to 1 so the tank cannot lift off the ground.
		if (body.position.y > 1.0f)
		{
			Vector3 bodyPos = body.position;
			bodyPos.y = 1.0f;
			body.position = bodyPos;
		}

		m_floorContact = !CheckFall(transform.position);

		if (!m_floorContact && !m_dead)
		{
			// Without floor contact, drag scales with how upright the tank is: full drag when
			// level and none when it lies on its side.
			body.drag = m_startDrag * Vector3.Dot(transform.up, Vector3.up);
		}
	}

	protected void MoveInDirection(Vector3 dir)
	{
		if (!m_dead && !m_fired && m_started)
		{
			// Rotation is skipped for a near-zero direction, which has no facing; such a direction
			// also adds no force once normalized.
			if (dir.magnitude > Mathf.Epsilon)
			{
				body.rotation = Quaternion.Lerp(body.rotation, 
					Quaternion.LookRotation(dir.normalized, Vector3.up), 0.2f);
			}

			body.AddForce(dir.normalized * TankSettings.Instance.forwardSpeed * Time.deltaTime);
		}
	}

	protected void FireShell()
	{
		if (!m_fired && m_started && !m_dead)
		{
			m_fired = true;
			Shell shell = Instantiate(TankSettings.Instance.shellPrefab);
			shell.transform.position = m_shellFirerer.transform.position;
			shell.transform.rotation = m_shellFirerer.transform.rotation;
			shell.transform.localScale = transform.localScale;
			shell.SetParent(this);
			Vector3 force = shell.transform.forward * TankSettings.Instance.firePower;
			// The impulse grows by 5% per internal level, so at level 2 it is 1.1 times firePower.
			shell.body.AddForce(force + force * m_level * 0.05f, ForceMode.Impulse);
			// Only this coroutine clears m_fired, and movement stays blocked until it does.
			StartCoroutine(FireCooldown());
		}
	}

	protected bool CheckFall(Vector3 pos)
	{
		RaycastHit hit;
		int layerMask = LayerMask.GetMask("Terrain");
		// The floor counts as present when the Terrain layer lies within 2 units below pos.
		if (Physics.Raycast(pos, Vector3.down, out hit, 2.0f, layerMask))
		{
			return false;
		}

		Debug.DrawLine(transform.position, pos, Color.magenta);

		return true;
	}

	IEnumerator FireCooldown()
	{
		yield return new WaitForSeconds(TankSettings.Instance.fireDelay);
		m_fired = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if (m_dead == false)
		{
			ShellCollectable shell = other.GetComponent<ShellCollectable>();
			// The tank holds at most three shells, stacked at local heights 2, 2.5 and 3.
			if (shell != null && m_numShells < 3)
			{
				m_numShells++;
				shell.transform.SetParent(transform, false);
				shell.transform.localPosition = Vector3.up * 1.5f + Vector3.up * m_numShells * 0.5f;
				shell.DisableCollider();
				m_shells.Add(shell);
				GameEvents.SendShellCollectedEvent(shell);
			}

			// Zero drag plus torque make the dead tank tumble before the killers are credited and
			// the death is announced.
			if (other.tag == "DeathZone")
			{
				m_dead = true;
				m_started = false;
				body.drag = 0.0f;
				body.angularDrag = 0.0f;
				body.AddTorque(transform.right * 10.0f);
				if (m_lastHit != null)
				{
					m_lastHit.SizeUp(this);
				}

				// A recent player hitter gains too, unless it is already the last hitter credited
				// above.
				if(m_player != null && m_player != m_lastHit)
				{
					m_player.SizeUp(this);
				}

				GameEvents.SendPlayerDeathEvent(this);
			}
		}
	}

	void OnCollisionStay(Collision collision)
	{
	}

	void OnCollisionExit(Collision collision)
	{
	}

	public int CompareTo(Tank obj)
	{
		// Living tanks sort before dead ones because false compares below true.
		if (IsDead() != obj.IsDead())
		{
			return IsDead().CompareTo(obj.IsDead());
		}
		else
		{
			// When the truncated levels are equal, names decide in reverse order; otherwise the
			// higher level comes first.
			if ((int)obj.level == (int)level)
			{
				return obj.GetName().CompareTo(GetName());
			}
			else
			{
				return obj.level.CompareTo(level);
			}
		}
	}
}
