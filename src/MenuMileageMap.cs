/*
 * Builds a 9 by 9 grid of route cells from nine 3 by 3 map chips, finds a path across it with an
 * A* search, and converts distances along that path into nodes and map-relative positions. Init
 * loads the chips from server map data and builds the route. SetupMapObject then places one object
 * per mission and the shared static player, and DoUpdate drives those objects each frame.
 * Distances are spread evenly over the route's steps, so 6 steps across a map distance of 600 put
 * one node every 100. After Init the map stays hidden until a read of isActive finds every object
 * and chip ready.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Belletra;

public class MenuMileageMap : MonoBehaviour 
{
	/// <summary>
	/// The map is Width by Height chips, and each chip is itself Width by Height cells, so the grid
	/// is 9 by 9 cells and m_mapChip holds 9 chips in row-major order.
	/// </summary>
	public const int Width = 3;
	public const int Height = 3;

	/// <summary>
	/// Cell value the route search treats as a wall; any other value is walkable.
	/// </summary>
	public const int MAP_WALL = 0;

	// ========================================================================

	[SerializeField] private MenuMileageMapChip[] m_mapChip = new MenuMileageMapChip[Width*Height];
	/// <summary>
	/// Prefab that MakeMapObject clones for the player, the missions and the incentives alike.
	/// </summary>
	[SerializeField] private MenuMileageMapObject m_eventTemplate;

	// ========================================================================

	private List<MenuMileageMapObject> m_objectList = new List<MenuMileageMapObject>();
	/// <summary>
	/// Objects queued by AddWaitObject; the next DoUpdate of the map gives each of them one
	/// DoUpdate and then empties the queue.
	/// </summary>
	private List<MenuMileageMapObject> m_waitList = new List<MenuMileageMapObject>();

	private ServerMissionMapData m_srvMissionMap;
	private GuiTrigger m_guiTrigger;
	/// <summary>
	/// Holds CheckProc while the map waits to be shown, and becomes null once that check succeeds.
	/// </summary>
	private Action m_checkProc;

	/// <summary>
	/// Static, so every map instance shares one player object; only the map that created it has it
	/// in its own object list.
	/// </summary>
	private static MenuMileageMapObject m_player = null;
	public static MenuMileageMapObject Player
	{
		get { return m_player; }
	}

	private float m_startDistance;
	private float m_goalDistance;
	/// <summary>
	/// Length of this map in distance units: goal minus start, as set by Init.
	/// </summary>
	private float m_mapDistance;

	private MapData m_mapData = new MapData();

	private List<PopupBase> m_popupList = new List<PopupBase>();

	private MenuMileageMapObject.MapObjectEvent m_startEvent;
	private MenuMileageMapObject.MapObjectEvent m_goalEvent;

	// ========================================================================

	public float startDistance { get { return m_startDistance; } }
	public float goalDistance { get { return m_goalDistance; } }
	public float mapDistance { get { return m_mapDistance; } }

	public MenuMileageMapObject.MapObjectEvent startEvent { get { return m_startEvent; } set { m_startEvent = value; } }
	public MenuMileageMapObject.MapObjectEvent goalEvent { get { return m_goalEvent; } set { m_goalEvent = value; } }



	// ========================================================================

	private bool m_isActive;
	/// <summary>
	/// Reading this has a side effect: until CheckProc succeeds once, each read reruns it, which
	/// may show the game object. After that the cached true is returned.
	/// </summary>
	public bool isActive
	{
		get
		{
			if(m_checkProc != null)
			{
				m_checkProc();
			}

			return m_isActive;
		}
	}

	/// <summary>
	/// Must run before SetupMapObject and the route queries. Example: a start of 200 and a goal of
	/// 800 give a map distance of 600; a goal of 0 is first raised to 1.
	/// </summary>
	public void Init(GuiTrigger guiTrigger, ServerMissionMapData missionMap)
	{
		m_guiTrigger = guiTrigger;

		m_srvMissionMap = missionMap;
		m_startDistance = missionMap.GetStartDistance();
		m_goalDistance = Mathf.Max(1, missionMap.GetGoalDistance());
		m_mapDistance = m_goalDistance - m_startDistance;

		int[] landData = missionMap.landData;
		int[] mapData = missionMap.mapData;
		// The route is built only when both arrays are present. Otherwise routeCount keeps its
		// last value (0 on a fresh or cleared map), and the distance and position queries fall
		// back to their defaults.
		if((landData != null) && (mapData != null))
		{
			for(int i=0; i<landData.Length; i++)
			{
				int mapIndex = Constants.GetIdIndex(mapData[i]);
				// Chip i takes landData[i] and mapData[i], so landData may hold at most the 9
				// chips and mapData must be at least as long.
				m_mapChip[i].Init(missionMap.location, landData[i], mapIndex);
			}

			m_mapData.Init(m_mapChip);
		}

		m_checkProc = CheckProc;
		// Hidden until CheckProc sees every object and chip ready.
		gameObject.SetActive(false);
	}

	// ミッション配置
	public void SetupMapObject()
	{
		// Created once and reused by later maps, since m_player is static.
		if(m_player == null)
		{
			m_player = AddPlayerObject();
			m_player.gameObject.SetActive(true);
		}

		List<ServerMissionData> missionList = m_srvMissionMap.missionList;
		int prevMissionId = ServerInterface.PlayerState.m_prevMissionId;
		bool setPlayer = false;
		float distance = 0;
		// Missions sit at distances 0, 1, 2 and so on by index; a lone mission is placed at 0.5
		// instead.
		if(missionList.Count == 1)
		{
			distance = 0.5f;
		}

		for(int j=0; j<missionList.Count; ++j)
		{
			ServerMissionData mission = missionList[j];

			// ミッションボタン
			AddMissionObject(m_srvMissionMap.mapId, distance, mission);
			// The mission matching the previous mission id fixes the player's spot; until that
			// match, each cleared mission moves the player onto it. Example: missions A cleared, B
			// cleared and C open, with no match, leave the player at 1.
			if(!setPlayer)
			{
				if(mission.missionId == prevMissionId)
				{
					m_player.SetPosForDistance(distance);
					setPlayer = true;
				}
				else if(mission.status == MissionStatus.CLEAR)
				{
					m_player.SetPosForDistance(distance);
				}
			}

			// Sorted by ascending priority on each pass, so the list stays ordered as each mission
			// is added.
			m_objectList.Sort(delegate(MenuMileageMapObject obj1, MenuMileageMapObject obj2) 
			{
				return (obj1.priority - obj2.priority);
			});

			distance += 1;
		}
	}

	// 指定タイプのオブジェクトを取得
	public List<MenuMileageMapObject> GetMapObjectList(MenuMileageMapObject.EventType type)
	{
		// Returns a new list, so changing it leaves the map's own list untouched.
		List<MenuMileageMapObject> list = m_objectList.FindAll(delegate(MenuMileageMapObject obj)
		{
			return obj.eventType == type;
		});

		return list;
	}

	/// <summary>
	/// Also destroys the static player that other maps share; a later SetupMapObject on any map
	/// creates a new one.
	/// </summary>
	public void Clear()
	{
		m_startDistance = 0;
        m_goalDistance = 0;
		m_mapDistance = 0;

		// マップ情報クリア
		m_mapData.Clear();

		// Popup登録クリア
		m_popupList.Clear();

		// マップチップクリア
		for(int i=0; i<m_mapChip.Length; i++)
		{
			m_mapChip[i].Clear();
		}

		// プレイヤーオブジェクトクリア
		if(m_player != null)
		{
			DeleteObject(m_player);
			m_player = null;
		}

		// マップオブジェクトクリア
		for(int i=0; i<m_objectList.Count; i++)
		{
			DeleteObject(m_objectList[i]);
		}
		m_objectList.Clear();
	}

	public void AddWaitObject(MenuMileageMapObject obj)
	{
		// An object is queued at most once until the next DoUpdate empties the queue.
		if(!m_waitList.Contains(obj))
		{
			m_waitList.Add(obj);
		}
	}



	// ========================================================================

	private void CheckProc()
	{
		// During a GUI transition nothing is checked, and the previous m_isActive stands.
		if(m_guiTrigger != null)
		{
			if(m_guiTrigger.Transition)
			{
				return;
			}
		}

		m_isActive = true;

		for(int i=0; i<m_objectList.Count; i++)
		{
			// Starts true and is ANDed with the readiness of each object and each non-null chip,
			// so one unready item keeps the map hidden.
			m_isActive &= m_objectList[i].IsActive;
		}

		for(int i=0; i<m_mapChip.Length; i++)
		{
			if(m_mapChip[i] != null)
			{
				m_isActive &= m_mapChip[i].IsActive;
			}
		}

		if(m_isActive)
		{
			gameObject.SetActive(true);
			// Clearing the delegate stops further checks, so later reads of isActive cost nothing.
			m_checkProc = null;
		}
	}

	/// <summary>
	/// Finds the incentive closest ahead of the player, at or beyond the player's distance. Of
	/// equal distances the earlier one in list order is kept, and null is returned when none lies
	/// ahead. The player must exist.
	/// </summary>
	public MenuMileageMapObject GetNextIncentive()
	{
		MenuMileageMapObject retObj = null;
		float preNestRest = float.PositiveInfinity;

		for(int i=0; i<m_objectList.Count; ++i)
		{
			MenuMileageMapObject obj = m_objectList[i];

			if(obj.eventType != MenuMileageMapObject.EventType.Incentive)
			{
				continue;
			}

			float nestRest = obj.distance - m_player.distance;
			if(nestRest < 0)
			{
				continue;
			}

			// 次のインセンティブを設定
			if(nestRest < preNestRest)
			{
				retObj = obj;
				preNestRest = nestRest;
			}
		}

		return retObj;
	}

	/// <summary>
	/// True while any popup is registered.
	/// </summary>
	public bool IsEnablePopup()
	{
		return (m_popupList.Count > 0);
	}

	public void AddPopup(PopupBase popup)
	{
		// Duplicates are ignored, so one RemovePopup undoes any number of adds of the same popup.
		if(!m_popupList.Contains(popup))
		{
			m_popupList.Add(popup);
		}
	}

	public void RemovePopup(PopupBase popup)
	{
		if(m_popupList.Contains(popup))
		{
			m_popupList.Remove(popup);
		}
	}

	// ========================================================================

	public void Event_StartEvent(MenuMileageMapObject obj)
	{
		// Forwards to the handler assigned through startEvent, and does nothing when none is set.
		if(m_startEvent != null)
		{
			m_startEvent(obj);
		}
	}

	public void Event_GoalEvent(MenuMileageMapObject obj)
	{
		if(m_goalEvent != null)
		{
			m_goalEvent(obj);
		}
	}

	// ========================================================================

	public void DoStart()
	{
	}

	public void DoEnable()
	{
		// The count is read once, so objects added during the loop wait for the next call.
		int count = m_objectList.Count;
		for(int i=0; i<count; ++i)
		{
			m_objectList[i].DoEnable();
		}
	}

	public void DoDisable()
	{
		int count = m_objectList.Count;
		for(int i=0; i<count; ++i)
		{
			m_objectList[i].DoDisable();
		}
	}

	public void DoUpdate()
	{
		// Queued objects are updated before the player and the listed objects, so an object that
		// is both queued and listed gets two updates this frame.
		int waitCount = m_waitList.Count;
		if(waitCount > 0)
		{
			for(int i=0; i<waitCount; ++i)
			{
				m_waitList[i].DoUpdate();
			}

			m_waitList.Clear();
		}

		// The player listed on this map is updated by the loop below, so only once a frame.
		if(m_player != null && !m_objectList.Contains(m_player))
		{
			m_player.DoUpdate();
		}

		int count = m_objectList.Count;
		for(int i=0; i<count; ++i)
		{
			m_objectList[i].DoUpdate();
		}
	}



	// ========================================================================
	private MenuMileageMapObject MakeMapObject(string name, float distance)
	{
		// NGUITools.AddChild clones the template as a child of this map, so the object moves when
		// the map is shifted. The clone must carry a MenuMileageMapObject component.
		GameObject obj = NGUITools.AddChild(gameObject, m_eventTemplate.gameObject);
		obj.name = name;

		MenuMileageMapObject mapObj = obj.GetComponent<MenuMileageMapObject>();
		mapObj.Init(this, distance);

		return mapObj;
	}

	/// <summary>
	/// Accepts null. The object's own Clear runs first, and Destroy takes effect at the end of the
	/// frame.
	/// </summary>
	private void DeleteObject(MenuMileageMapObject obj)
	{
		if(obj != null)
		{
			obj.Clear();
			Destroy(obj.gameObject);
		}
	}

	// プレイヤーを追加
	private MenuMileageMapObject AddPlayerObject()
	{
		return AddPlayerObject(0);
	}

	private MenuMileageMapObject AddPlayerObject(int distance)
	{
		MenuMileageMapObject mapObj = MakeMapObject("player", distance);
		mapObj.Init(this, distance);
		mapObj.SetPlayerEvent();

		m_objectList.Add(mapObj);
		return mapObj;
	}

	/// <summary>
	/// Returns null without adding anything when the incentive is null, the player is inactive in
	/// the hierarchy, or the player has already reached the incentive's distance.
	/// </summary>
	private MenuMileageMapObject AddIncentiveObject(ServerMileageEvent incentive)
	{
		MenuMileageMapObject mapObj = null;

		if(incentive != null)
		{
			// インセンティブ
			if(!Player.gameObject.activeInHierarchy)
			{
				return null;
			}

			if(Player.distance >= incentive.Distance)
			{
				return null;
			}

			mapObj = MakeMapObject("incentive", incentive.Distance);
			mapObj.SetIncentiveEvent(incentive);

			m_objectList.Add(mapObj);
		}

		return mapObj;
	}

	private MenuMileageMapObject AddMissionObject(int mapId, float distance, ServerMissionData mission)
	{
		MenuMileageMapObject mapObj = null;

		if(mission != null)
		{
			// マップイベント
			mapObj = MakeMapObject("m" + mission.missionId, distance);

			// Only the local z changes, to -1; x and y stay as Init left them.
			Vector3 position = mapObj.transform.localPosition;
			position.z = -1;
			mapObj.transform.localPosition = position;

			mapObj.SetMissionEvent(mapId, mission, null);
			m_objectList.Add(mapObj);
		}

		return mapObj;
	}



	// ========================================================================

	public class BonusInfo
	{
		/// <summary>
		/// Plain data holder; type stays null until a bonus type is assigned.
		/// </summary>
		private ServerMileageBonus.emBonusType? m_type = null;
		private float m_coef;
		private int m_start;
		private int m_end;

		public ServerMileageBonus.emBonusType? type { get { return m_type; } set { m_type = value; } }
		public float coef { get { return m_coef; } set { m_coef = value; } }
		public int start { get { return m_start; } set { m_start = value; } }
		public int end { get { return m_end; } set { m_end = value; } }
	}

	// ========================================================================

	public float GetDistanceBetweenOneNodes()
	{
		return GetDistanceBetweenOneNodes(m_mapDistance);
	}

	/// <summary>
	/// Length of one route step. With routeCount 0 this float division gives infinity or NaN rather
	/// than throwing; the other queries check routeCount before they call it.
	/// </summary>
	public float GetDistanceBetweenOneNodes(float mapDistance)
	{
		return mapDistance / m_mapData.routeCount;
	}

	public float GetDistanceForNode(Node node)
	{
		return GetDistanceForNode(node, m_mapDistance);
	}

	/// <summary>
	/// Walks from the goal toward the start and takes one off count per node passed, so the count
	/// left is the node's step index from the start. Example: 600 over 6 steps, and a node two
	/// steps before the goal leaves count 4, giving 400. Nodes are matched by reference, the result
	/// is truncated to an int, and a node not on the route gives 0.
	/// </summary>
	public float GetDistanceForNode(Node node, float mapDistance)
	{
		int distance = 0;
		if(m_mapData.routeCount > 0)
		{
			int count = m_mapData.routeCount;
			Node tempNode = m_mapData.goalNode;
			for( ; count > 0; count--)
			{
				if(node == tempNode)
				{
					break;
				}
				tempNode = tempNode.GetParentNode();
			}

			float oneNodeDist = GetDistanceBetweenOneNodes(mapDistance);
			distance = (int)(count * oneNodeDist);
		}
		return distance;
	}

	public Node GetNearNodeForDistance(float distance)
	{
		return GetNearNodeForDistance(distance, m_mapDistance);
	}

	/// <summary>
	/// Returns the route node nearest to the distance, walking back from the goal one step at a
	/// time. Example: 600 over 6 steps with distance 430 leaves 170 to the goal; after one step 70
	/// remain, which is not below half a step, so the node at 400 is returned. Returns null when
	/// the distance is at or past the map distance, when there is no route, or when the walk
	/// reaches the start.
	/// </summary>
	public Node GetNearNodeForDistance(float distance, float mapDistance)
	{
		if(distance < mapDistance && m_mapData.routeCount > 0)
		{
			Node tempNode = m_mapData.goalNode;
			Node nearNode = null;
			float oneNodeDist = GetDistanceBetweenOneNodes(mapDistance);
			float destLeftDist = mapDistance - distance;
			for( ; true; )
			{
				nearNode = tempNode.GetParentNode();
				if(nearNode == null)
				{
					break;
				}

				if(oneNodeDist < destLeftDist)
				{
					destLeftDist -= oneNodeDist;
				}
				else
				{
					if(oneNodeDist/2.0f > destLeftDist)
					{
						return tempNode;
					}
					else
					{
						return nearNode;
					}
				}

				tempNode = nearNode;
			}
		}

		return null;
	}

	public Vector2 GetPosForDistance(float distance)
	{
		Node prevNode, nextNode;
		return GetPosForDistance(distance, out prevNode, out nextNode);
	}

	public Vector2 GetPosForDistance(float distance, out Node prev, out Node next)
	{
		return GetPosForDistance(distance, m_mapDistance, out prev, out next);
	}

	public Vector2 GetPosForDistance(float distance, float mapDistance)
	{
		Node prevNode, nextNode;
		return GetPosForDistance(distance, mapDistance, out prevNode, out nextNode);
	}

	/// <summary>
	/// Interpolates between the two route nodes around the distance; prev is the one nearer the
	/// goal and next is its parent. Example: 600 over 6 steps with distance 430 stops with prev at
	/// 500, next at 400 and 70 left, so rate 0.7 puts the point 30 percent of the way from 400
	/// toward 500. Returns zero with null nodes when the distance exceeds the map distance or there
	/// is no route.
	/// </summary>
	public Vector2 GetPosForDistance(float distance, float mapDistance, out Node prev, out Node next)
	{
		Vector2 retPos = Vector2.zero;
		prev = next = null;

		if(distance <= mapDistance && m_mapData.routeCount > 0)
		{
			prev = m_mapData.goalNode;
			float oneNodeDist = mapDistance / m_mapData.routeCount;
			float destLeftDist = mapDistance - distance;
			for( ; true; )
			{
				next = prev.GetParentNode();
				if(next == null)
				{
					break;
				}

				if(oneNodeDist >= destLeftDist)
				{
					break;
				}
				destLeftDist -= oneNodeDist;
				prev = next;
			}

			Vector2 prevPos = GetPosForNode(prev);
			Vector2 nextPos = GetPosForNode(next);
			float rate = destLeftDist/oneNodeDist;
			retPos = prevPos + (nextPos - prevPos) * rate;
		}

		return retPos;
	}

	/// <summary>
	/// Splits grid coordinates into a chip and a cell within it, both in row-major order. Example:
	/// node (5,7) is chip 1 + 2*3 = 7 and cell 2 + 1*3 = 5. The result is the map point's world
	/// position minus the map's, in x and y; it is zero for a null node or a missing map point.
	/// </summary>
	public Vector2 GetPosForNode(Node node)
	{
		Vector2 pos = Vector2.zero;

		if(node != null)
		{
			int chipPosX = node.x / MenuMileageMap.Width;
			int chipPosY = node.y / MenuMileageMap.Height;
			int chipIndex = chipPosY * MenuMileageMap.Width + chipPosX;

			MenuMileageMapChip chip = m_mapChip[chipIndex];

			int posX = node.x % MenuMileageMap.Width;
			int posY = node.y % MenuMileageMap.Height;
			int mapIndex = posY * MenuMileageMap.Width + posX;

			GameObject mapPoint = chip.mapPoint[mapIndex];
			if(mapPoint != null)
			{
				Vector3 chipPos = mapPoint.transform.position;
				Vector3 mapPos = base.gameObject.transform.position;
				pos.Set(chipPos.x - mapPos.x, chipPos.y - mapPos.y);
			}
		}

		return pos;
	}

	// ========================================================================

	private class MapData
	{
		private Node m_startNode;
		private Node m_goalNode;
		private int m_routeCount;
		private int[,] m_mapData;

		public Node startNode { get { return m_startNode; } }
		public Node goalNode { get { return m_goalNode; } }
		public int routeCount { get { return m_routeCount; } }
		public int[,] mapData { get { return m_mapData; } }

		/// <summary>
		/// MapData owns one map's grid and route. Init must run before any query, and Clear returns
		/// it to an empty state with routeCount 0.
		/// </summary>
		public void Init(MenuMileageMapChip[] mapChip)
		{
			MakeMapData(mapChip);
			MakeRoute();
		}

		public void Clear()
		{
			m_mapData = null;
			m_startNode = null;
			m_goalNode = null;
			m_routeCount = 0;
		}

		/// <summary>
		/// Bitmask of open neighbours: up 1, down 2, left 4, right 8, with off-grid cells counting
		/// as walls. Example: open above and to the right gives 9.
		/// </summary>
		public int CheckRouteType(Node node)
		{
			int up = IsWall(node.x, node.y-1) ? 0 : 1;
			int down = IsWall(node.x, node.y+1) ? 0 : 2;
			int left = IsWall(node.x-1, node.y) ? 0 : 4;
			int right = IsWall(node.x+1, node.y) ? 0 : 8;

			return up+down+left+right;
		}

		private bool IsWall(int posX, int posY)
		{
			bool isWall = true;

			// GetLength(1) is the column count (x) and GetLength(0) the row count (y). Anything
			// off the grid counts as a wall, which keeps the search inside it.
			if(posX >= 0 && posX < m_mapData.GetLength(1) && posY >= 0 && posY < m_mapData.GetLength(0))
			{
				isWall = (m_mapData[posY, posX] == MenuMileageMap.MAP_WALL);
			}

			return isWall;
		}

		private Vector2 GetStartPos()
		{
			Vector2 pos = Vector2.zero;

			// Scans column 0 and keeps the last open row, so the opening with the largest row
			// index wins; the result is (0,0) if the column is all wall. GetGoalPos does the same
			// on the last column.
			for(int i=0; i<m_mapData.GetLength(0); i++)
			{
				int wtmp = 0;
				if(m_mapData[i, wtmp] != MenuMileageMap.MAP_WALL)
				{
					pos.x = wtmp;
					pos.y = i;
				}
			}

			return pos;
		}

		private Vector2 GetGoalPos()
		{
			Vector2 pos = Vector2.zero;

			for(int i=0; i<m_mapData.GetLength(0); i++)
			{
				int wtmp = m_mapData.GetLength(1) - 1;
				if(m_mapData[i, wtmp] != MenuMileageMap.MAP_WALL)
				{
					pos.x = wtmp;
					pos.y = i;
				}
			}

			return pos;
		}

		private int CalcCostToGoalNode(int posX, int posY)
		{
			Vector2 goalPos = GetGoalPos();

			// Manhattan distance to the goal cell, used as the search heuristic; each call rescans
			// the last column.
			return (int)(Math.Abs(goalPos.x - posX) + Math.Abs(goalPos.y - posY));
		}

		private int CalcCostToGoalNode(Node node)
		{
			return CalcCostToGoalNode(node.x, node.y);
		}

		/// <summary>
		/// Matches by coordinates rather than by reference and returns the stored node, so callers
		/// can update the copy already in the list.
		/// </summary>
		private Node IsInNodeList(List<Node> list, Node node)
		{
			Node retNode = null;

			for(int i=0; i<list.Count; i++)
			{
				retNode = list[i];
				if(node.PosCompareTo(retNode))
				{
					return retNode;
				}
			}

			return null;
		}

		// ========================================================================
		private void MakeMapData(MenuMileageMapChip[] mapChip)
		{
			if(mapChip != null)
			{
				// Chip i fills the block starting at column (i % 3)*3 and row (i / 3)*3, and its
				// cell j lands at offset (j % 3, j / 3). Example: chip 5, cell 4 goes to x 7, y 4.
				// Each chip's data must hold at most 9 values in row-major order.
				int w = MenuMileageMap.Width * MenuMileageMap.Width;
				int h = MenuMileageMap.Height * MenuMileageMap.Height;

				m_mapData = new int[h, w];

				int[] chipMapData = null;
				for(int i=0; i<mapChip.Length; i++)
				{
					int w_tmp = (i % MenuMileageMap.Width) * MenuMileageMap.Width;
					int h_tmp = (i / MenuMileageMap.Height) * MenuMileageMap.Height;
					chipMapData = mapChip[i].mapPointData;

					for(int j=0; j<chipMapData.Length; j++)
					{
						int x = w_tmp + (j % MenuMileageMap.Width);
						int y = h_tmp + (j / MenuMileageMap.Height);

						m_mapData[y, x] = chipMapData[j];
					}
				}
			}
		}

		private void MakeRoute()
		{
			// A* over four-way moves of cost 1 from the start cell to the goal cell. If the open
			// list runs dry, no route exists: routeCount stays 0 and the goal node has no parent.
			List<Node> openList = new List<Node>();
			List<Node> closeList = new List<Node>();

			m_startNode = new Node(GetStartPos());
			int startCost = CalcCostToGoalNode(m_startNode);
			m_startNode.SetCostToGoalNode(startCost);

			m_goalNode = new Node(GetGoalPos());

			m_routeCount = 0;

			openList.Add(m_startNode);
			for( ; true; )
			{
				if(openList.Count <= 0)
				{
					return;
				}

				// Sorted by descending total cost, so the cheapest node is last and can be taken
				// from the end.
				openList.Sort(delegate(Node node1, Node node2) 
				{
					return (node2.GetTotalCost() - node1.GetTotalCost());
				});

				Node targetNode = openList[openList.Count - 1];
				openList.Remove(targetNode);

				if(targetNode.PosCompareTo(m_goalNode))
				{
					// The stored goal node takes over the found parent chain, so walks can start
					// from m_goalNode. Its steps from the start are the route's length.
					targetNode.CopyTo(m_goalNode);
					m_routeCount = m_goalNode.GetCostFromStartNode();
					break;
				}

				closeList.Add(targetNode);

				for(int ypos=-1; ypos<=1; ypos++)
				{
					for(int xpos=-1; xpos<=1; xpos++)
					{
						if(xpos == 0 && ypos == 0)
						{
							continue;
						}

						// Diagonal moves are skipped, so only the four orthogonal neighbours are
						// tried.
						if(xpos != 0 && ypos != 0)
						{
							continue;
						}

						int posX = targetNode.x + xpos;
						int posY = targetNode.y + ypos;
						if(IsWall(posX, posY))
						{
							continue;
						}

						int costFromStart = targetNode.GetCostFromStartNode() + 1;
						int costToGoal = CalcCostToGoalNode(posX, posY);

						Node neighbourNode = new Node(posX, posY);
						neighbourNode.SetParentNode(targetNode);
						neighbourNode.SetCostFromStartNode(costFromStart);
						neighbourNode.SetCostToGoalNode(costToGoal);

						Node node = IsInNodeList(openList, neighbourNode);
						if(node != null)
						{
							// A cheaper path to a node already open overwrites that node's parent
							// and costs in place.
							if(neighbourNode.GetTotalCost() < node.GetTotalCost())
							{
								neighbourNode.CopyTo(node);
							}
						}
						else
						{
							node = IsInNodeList(closeList, neighbourNode);
							if(node != null)
							{
								// A cheaper path to a closed node reopens it as the new node.
								if(neighbourNode.GetTotalCost() < node.GetTotalCost())
								{
									closeList.Remove(node);
									openList.Add(neighbourNode);
								}
							}
							else
							{
								openList.Add(neighbourNode);
							}
						}
					}
				}
			}

			// Trims both ends: the goal's parent becomes the goal, and the node after the start
			// becomes the start, each cut removing one step. Example: a found path of 8 steps
			// becomes a route of 6.
			Node src = null;
			Node dst = m_goalNode.GetParentNode();

			m_goalNode.SetParentNode(null);
			m_goalNode = dst;
			m_routeCount--;

			for( ; true; )
			{
				if(dst.GetParentNode() == null)
				{
					m_startNode = src;
					m_startNode.SetParentNode(null);
					m_routeCount--;
					break;
				}

				src = dst;
				dst = dst.GetParentNode();
			}
		}

		private void DebugLog()
		{
			// Builds a listing of the route from goal to start, a two-digit index followed by the
			// coordinates, in a local string.
			string strDebug = string.Empty;
			int debugCount = 0;

			Node node = m_goalNode;
			for( ; true; )
			{
				strDebug += (debugCount.ToString("D2") + "x:" + node.x + ", y:" + node.y);
				strDebug += System.Environment.NewLine;

				node = node.GetParentNode();
				if(node == null)
				{
					break;
				}

				debugCount++;
			}
		}
	}

	/// <summary>
	/// Search node holding a grid position, a parent link back toward the start, the cost so far
	/// and the heuristic cost to the goal; the total of the two costs orders the open list.
	/// </summary>
	public class Node
	{
		private Node m_parentNode;
		private int m_posX, m_posY;
		private int m_costFromStartNode;
		private int m_costToGoalNode;

		public int x { get { return m_posX; } set { m_posX = value; } }
		public int y { get { return m_posY; } set { m_posY = value; } }

		/// <summary>
		/// Coordinates are truncated to ints.
		/// </summary>
		public Node(Vector2 pos) : this((int)pos.x, (int)pos.y)
		{
		}

		public Node(int posX, int posY)
		{
			m_parentNode = null;
			m_posX = posX;
			m_posY = posY;
			m_costFromStartNode = 0;
			m_costToGoalNode = 0;
		}

		public Node SetParentNode(Node node)
		{
			m_parentNode = node;
			return this;
		}

		public Node GetParentNode()
		{
			return m_parentNode;
		}

		public Node SetCostFromStartNode(int costFromStartNode)
		{
			m_costFromStartNode = costFromStartNode;
			return this;
		}

		public int GetCostFromStartNode()
		{
			return m_costFromStartNode;
		}

		public Node SetCostToGoalNode(int costToGoalNode)
		{
			m_costToGoalNode = costToGoalNode;
			return this;
		}

		public int GetCostToGoalNode()
		{
			return m_costToGoalNode;
		}

		public int GetTotalCost()
		{
			return m_costFromStartNode + m_costToGoalNode;
		}

		/// <summary>
		/// Compares positions only, whereas == on nodes compares references, as GetDistanceForNode
		/// relies on.
		/// </summary>
		public bool PosCompareTo(Node node)
		{
			return (m_posX == node.m_posX && m_posY == node.m_posY);
		}

		/// <summary>
		/// Overwrites every field of the target, parent included, moving a better path into a node
		/// that other code already holds.
		/// </summary>
		public void CopyTo(Node to)
		{
			to.m_parentNode = m_parentNode;
			to.m_posX = m_posX;
			to.m_posY = m_posY;
			to.m_costFromStartNode = m_costFromStartNode;
			to.m_costToGoalNode = m_costToGoalNode;
		}
	}
}
