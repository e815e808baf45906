/*
 * Drives one item row. Init stores the select callback and ID, looks up the name, and shows either
 * the owned count or a price. It then requests the item image through DLCManager. Pressing the row
 * toggles selection, which shows one fewer in the count and swaps the frame sprite, and then
 * passes the row to the callback. SetButtonEnable gates everything: while disabled, SetSelect does
 * nothing, the frame is dimmed and the button components are turned off.
 */
using UnityEngine;

public class MenuItemInfo : MonoBehaviour
{
    public delegate void OnSelect(MenuItemInfo info);
    private OnSelect m_onSelect;

    private int m_itemId;       // ID
    private int m_cost;         // 外カネ代金
    private int m_num;          // 所持数
    private bool m_enabled;     // 有効/無効
    /// <summary>
    /// While this is true, the displayed count is m_num minus one, marking one unit as taken.
    /// </summary>
    private bool m_isSelected;  // 選択されているか. 持ち込んだ.

    // UI
    [SerializeField] private UILabel m_nameLabel;       // 名前
    [SerializeField] private GameObject m_costObj;      // 代金グループ
    [SerializeField] private UILabel m_costLabel;       // 代金
    [SerializeField] private UITexture m_itemImage;     // 画像
    [SerializeField] private UISprite m_selectImage;    // 選択マーク
    [SerializeField] private GameObject m_buttonObject;        // ボタン(有効/無効に使用する)
    [SerializeField] private NumImage m_itemNum;        // アイテム数

    public GameObject buttonObject {
        get { return m_buttonObject; }
    }
    public int ItemId {
        get { return m_itemId; }
    }
    public int Cost {
        get { return m_cost; }
    }
    public int Num {
        get { return m_num; }
    }
    public bool IsEnableButton {
        get { return m_enabled; }
    }
    public bool IsSelected {
        get { return m_isSelected; }
    }
    
    /// <summary>
    /// When id is 0 or less, only the callback and ID are stored and the button enabled. Name,
    /// count, price and image keep whatever they showed before.
    /// </summary>
    public void Init(OnSelect onSelect, int id, int num, int cost)
    {
        // parameter受け取る
        m_onSelect = onSelect;
        m_itemId = id;
        
        // The row is enabled first so that SetSelect(false) below is not ignored by its m_enabled
        // check.
        SetButtonEnable(true);
        // アイテム情報取得し設定する.
        if (m_itemId > 0) {
            string name = Belletra.DataMediator.GetNameById(m_itemId);
            SetName(name);
            // An item with a price but none owned gets -1, which hides the count, and shows the
            // price (cost 50, num 0). Otherwise the count is shown and the price hidden, even if
            // cost is positive: cost 50, num 3 shows 3 with no price.
            if (cost > 0 && num <= 0) {
                m_num = -1;
                SetNum(m_num);
                SetCost(cost);
            } else {
                m_num = num;
                SetNum(m_num);
                SetCost(0);
            }
            SetSelect(false);
            
            // The button is disabled only when there is neither a price nor a positive count, for
            // example cost 0, num 0.
            bool disableButton = (cost <= 0) && !(num > 0);
            SetButtonEnable(!disableButton);
            
            // The texture is applied whenever the success callback runs, and a null texture hides
            // the image. The failure callback does nothing, so the previous image stays.
            Belletra.DLCManager.Instance.Load(
                m_itemId,
                (Belletra.AssetBundleResult result) => {
                    Texture texture = result.Texture;
                    SetItemImage(texture);
                },
                (Belletra.AssetBundleResult result) => {
                }
            );
        }

    }
    
    // 選択するか
    public void SetSelect(bool isSelect)
    {
        // A disabled row ignores selection, so its count and frame stay as they were.
        if (!m_enabled) return;
        
        m_isSelected = isSelect;
        if (m_isSelected) {
            // With m_num of -1 this passes -2, which SetNum still hides.
            SetNum(m_num - 1);
        } else {
            SetNum(m_num);
        }
        if (m_selectImage != null) {
            if (isSelect) {
                m_selectImage.spriteName = "frame_item_01";
            } else {
                m_selectImage.spriteName = "frame_item_00";
            }
        }
    }
    
    public void SetButtonEnable(bool enable)
    {
        // ボタン情報を出しておく
        m_enabled = enable;
        
        // 有効/無効テクスチャの切り替え
        if (m_selectImage != null) {
            if (enable) {
                // 有効
                float rgb = 255 / 255.0f;
                m_selectImage.color = new Color(rgb, rgb, rgb, 1.0f);
            } else {
                // 無効
                float rgb = 63 / 255.0f;
                m_selectImage.color = new Color(rgb, rgb, rgb, 1.0f);
            }
        }
        
        // m_buttonObject must be assigned. Each of the three button components is switched only if
        // it is present on that object.
        UIButtonOffset button_offset = m_buttonObject.GetComponent<UIButtonOffset>();
        if (button_offset != null) {
            button_offset.enabled = enable;
        }
        UIButtonScale button_scale = m_buttonObject.GetComponent<UIButtonScale>();
        if (button_scale != null) {
            button_scale.enabled = enable;
        }
        UIButtonMessage button_message = m_buttonObject.GetComponent<UIButtonMessage>();
        if (button_message != null) {
            button_message.enabled = enable;
        }
    }
    
    // 画像を設定
    private void SetItemImage(Texture tex)
    {
        if (m_itemImage != null) {
            if (tex != null) {
                m_itemImage.mainTexture = tex;
                m_itemImage.enabled = true;
            } else {
                m_itemImage.enabled = false;
            }
        }
    }
    
    // 名前を設定
    private void SetName(string name)
    {
        if (m_nameLabel != null) {
            // An empty name hides the label instead of showing blank text.
            if (name != string.Empty) {
                m_nameLabel.text = name;
                m_nameLabel.enabled = true;
            } else {
                m_nameLabel.enabled = false;
            }
        }
    }
    
    // 所持数を設定
    private void SetNum(int num)
    {
        if (m_itemNum != null) {
            // The component is enabled every time, but any negative count hides its whole
            // GameObject.
            m_itemNum.enabled = true;
            // -1は表示しない=制限なし
            if (num < 0) {
                m_itemNum.gameObject.SetActive(false);
            } else {
                m_itemNum.gameObject.SetActive(true);
                m_itemNum.Num = num;
            }
        }
    }
    
    // 代金を設定
    private void SetCost(int cost)
    {
        // The cost is stored even when zero, so Cost reads 0 for rows that show a count instead of
        // a price. m_costObj must be assigned.
        m_cost = cost;
        if (cost > 0) {
            if (m_costLabel != null) {
                m_costLabel.text = cost.ToString();
            }
            m_costObj.SetActive(true);
        } else {
            m_costObj.SetActive(false);
        }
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
    
    // Trigger=========================================
    
    // ボタン押した
    private void Trigger_SelectButton()
    {
        // This toggles selection. On a disabled row SetSelect ignores it, yet the callback below
        // still fires with the unchanged state.
        SetSelect(m_isSelected ^ true);
        
        // 関数コールバック
        if (m_onSelect != null) {
            m_onSelect(this);
        }
    }
}
