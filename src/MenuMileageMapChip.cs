/*
 * Sets up one map tile of the mileage menu. Init picks a road sprite from roadId, fetches the
 * tile's point data from DbManager and requests a downloadable road texture. If the download
 * succeeds, the texture goes onto the road sprite's atlas material and IsActive turns true; if it
 * fails, the chip stays inactive. Clear, also run from Start, drops the point data and hides the
 * road sprite.
 */
using Belletra;

public class MenuMileageMapChip : UnityEngine.MonoBehaviour
{
	public const int Width = 3;

	public const int Height = 3;

	[UnityEngine.SerializeField]
	private UISprite m_roadImage;

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject[] m_mapPoint = new UnityEngine.GameObject[9];

	private int[] m_mapPointData;

	private bool m_active;

	private readonly string[] s_LoadPatternName = new string[]
	{
		"map_00_width",
		"map_00_rt",
		"map_00_rb",
		"map_00_lb",
		"map_00_lt",
		"map_00_length"
	};

	private static DidDownloadFailure rv;

	public UnityEngine.GameObject[] mapPoint
	{
		get
		{
			return this.m_mapPoint;
		}
	}

	public int[] mapPointData
	{
		get
		{
			return this.m_mapPointData;
		}
	}

	public bool IsActive
	{
		get
		{
			return this.m_active;
		}
	}

	public void Init(int locationId, int randId, int roadId)
	{
		// Reset first so IsActive stays false until this load's texture arrives.
		this.m_active = false;
		int textureId = Constants.Mileage.MakeRoadId(locationId, randId);
		this.SetRoadPattern(roadId);

		string textureKey = DLCManager.Instance.Load(textureId, delegate(AssetBundleResult result)
			{
				UnityEngine.Texture texture = result.Texture;
				this.ReplaceRoadImage(texture);
				this.m_active = true;
			}, delegate(AssetBundleResult result)
			{
			}
		);
		// Only a non-empty key is registered with MenuMileageWindow under textureId.
		if (textureKey != string.Empty)
		{
			MenuMileageWindow.AddTextureKey(textureId, textureKey);
		}
	}

	public void Clear()
	{
		this.m_active = false;
		this.m_mapPointData = null;
		this.ReplaceRoadImage(null);
	}

	private void Start()
	{
		this.Clear();
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Update()
	{
	}

	private void SetRoadPattern(int roadId)
	{
		// A roadId of six or more keeps the current sprite name, but the point data below is still
		// looked up.
		if (this.m_roadImage != null && roadId < this.s_LoadPatternName.Length)
		{
			this.m_roadImage.spriteName = string.Empty;
			this.m_roadImage.spriteName = this.s_LoadPatternName[roadId];
		}
		int patternId = Constants.MakeId(Constants.ID_TYPE_MILEAGE_ROAD_CHIP, roadId);
		this.m_mapPointData = DbManager.Instance.GetRoadPattern(patternId);
	}

	private void ReplaceRoadImage(UnityEngine.Texture tex)
	{
		if (this.m_roadImage != null)
		{
			if (tex != null)
			{
				// The texture is set on the atlas material, not on this sprite alone; a null
				// texture also disables the sprite.
				UnityEngine.Material spriteMaterial = this.m_roadImage.atlas.spriteMaterial;
				spriteMaterial.mainTexture = tex;
				this.m_roadImage.enabled = true;
			}
			else
			{
				UnityEngine.Material spriteMaterial = this.m_roadImage.atlas.spriteMaterial;
				spriteMaterial.mainTexture = null;
				this.m_roadImage.enabled = false;
			}
		}
	}

	private void SetVisible(bool visible)
	{
		base.gameObject.SetActive(visible);
	}
}
