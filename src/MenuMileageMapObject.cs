using UnityEngine;

/// <summary>
/// A marker on the mission map (the player, a mission or an incentive), made from the map's
/// template. It stands at its distance along the map's route: SetPosForDistance takes the
/// distance and the next DoUpdate moves the marker there.
/// </summary>
public class MenuMileageMapObject : MonoBehaviour
{
	public delegate void MapObjectEvent(MenuMileageMapObject obj);

	public enum EventType
	{
		Player,
		Mission,
		Incentive,
	}

	[SerializeField] private GameObject m_playerMarker;
	[SerializeField] private GameObject m_missionButton;
	[SerializeField] private MenuMissionNumber m_missionNumber;
	[SerializeField] private GameObject m_clearMarker;
	[SerializeField] private GameObject m_incentiveMarker;

	private MenuMileageMap m_map;
	private float m_distance;
	private EventType m_eventType;
	private int m_priority;
	private int m_missionId;
	private bool m_isActive;

	public float distance { get { return m_distance; } }
	public EventType eventType { get { return m_eventType; } }

	/// <summary>
	/// The update and sort order on the map: the player first, then missions, then incentives.
	/// </summary>
	public int priority { get { return m_priority; } }

	public int missionId { get { return m_missionId; } }
	public GameObject missionButton { get { return m_missionButton; } }

	/// <summary>
	/// Set on a map, until cleared.
	/// </summary>
	public bool IsActive { get { return m_isActive; } }

	public void Init(MenuMileageMap map, float distance)
	{
		m_map = map;
		m_isActive = true;
		SetPosForDistance(distance);
	}

	public void SetPosForDistance(float distance)
	{
		m_distance = distance;
	}

	public void SetPlayerEvent()
	{
		SetEvent(EventType.Player, 0);
	}

	/// <summary>
	/// A mission's marker: its number, its button and, once cleared, the clear mark. The map's id
	/// and the third argument are not used here (the map passes none).
	/// </summary>
	public void SetMissionEvent(int mapId, ServerMissionData mission, MapObjectEvent pressEvent)
	{
		SetEvent(EventType.Mission, 1);
		m_missionId = mission.missionId;
		m_missionNumber.Setting(mission.missionId);
		m_clearMarker.SetActive(mission.IsCleard);
	}

	public void SetIncentiveEvent(ServerMileageEvent incentive)
	{
		SetEvent(EventType.Incentive, 2);
		SetPosForDistance(incentive.Distance);
	}

	public void DoEnable()
	{
		gameObject.SetActive(true);
	}

	public void DoDisable()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Moves the marker to its distance on the map's route, keeping its depth.
	/// </summary>
	public void DoUpdate()
	{
		Vector2 pos = m_map.GetPosForDistance(m_distance);
		transform.localPosition = new Vector3(pos.x, pos.y, transform.localPosition.z);
	}

	public void Clear()
	{
		m_isActive = false;
		m_missionId = 0;
	}

	/// <summary>
	/// Shows the marker as the type's.
	/// </summary>
	private void SetEvent(EventType type, int priority)
	{
		gameObject.SetActive(true);
		m_eventType = type;
		m_priority = priority;
		m_playerMarker.SetActive(type == EventType.Player);
		m_missionButton.SetActive(type == EventType.Mission);
		m_incentiveMarker.SetActive(type == EventType.Incentive);
	}
}
