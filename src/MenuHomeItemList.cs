/*
 * Keeps a scrolling grid of item rows, one per item ID. Each row is cloned from a template under a
 * parent object and linked to the list's draggable camera. AddItem re-initializes the row whose ID
 * already exists and only creates a new one otherwise. ClearItem destroys every row and resets the
 * naming counter. SetButtonEnable switches all row buttons together.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuHomeItemList : MonoBehaviour
{
    /// <summary>
    /// This counter only names new rows "Item0", "Item1" and so on. ClearItem resets it, so names
    /// start over after a clear.
    /// </summary>
    private int m_index = 0;
    private List<MenuItemInfo> m_itemList = new List<MenuItemInfo>();

    [SerializeField] private UIDraggableCamera m_draggableCamera;
    [SerializeField] private UIGrid m_displayGrid;
    [SerializeField] private GameObject m_parentObject;
    [SerializeField] MenuItemInfo m_infoTemplate;

    public List<MenuItemInfo> itemList {
        get {
            return m_itemList;
        }
    }
    public void AddItem(MenuItemInfo.OnSelect onSelect, int id, int num, int cost)
    {
        // A duplicate ID re-initializes the existing row in place instead of adding a second one,
        // and the counter is not advanced.
        MenuItemInfo info = m_itemList.Find((MenuItemInfo res) => {
            return res.ItemId == id;
        });
        if (info != null) {
            info.Init(onSelect, id, num, cost);
            return ;
        }
        MenuItemInfo newInfo = MakeItemInfoObject("Item" + m_index);
        // The grid is laid out again before the new row is initialized and added to the list.
        m_displayGrid.Reposition();    // reposition
        newInfo.Init(onSelect, id, num, cost);
        newInfo.enabled = true;
        m_itemList.Add(newInfo);
        ++m_index;
    }
    
    // アイテムをクリア
    public void ClearItem()
    {
        foreach(MenuItemInfo info in m_itemList) {
            // This destroys the row objects. The list is emptied after the loop, because modifying
            // it inside the foreach would throw.
            GameObject.Destroy(info.gameObject);
        }
        m_itemList.Clear();
        m_index = 0;
    }

    // ボタンの全有効/無効
    public void SetButtonEnable(bool enable)
    {
        foreach(MenuItemInfo info in m_itemList) {
            // Buttons turned off together come back on together; a row Init left off (an item
            // neither owned nor for sale) stays off.
            info.SetButtonEnable(enable && (info.Cost > 0 || info.Num > 0));
        }
    }
    
    //アイテム情報を作る
    private MenuItemInfo MakeItemInfoObject(string name)
    {
        GameObject obj = NGUITools.AddChild(m_parentObject, m_infoTemplate.gameObject);
        obj.name = name;
        MenuItemInfo info = obj.GetComponent<MenuItemInfo>();
        
        UIDragCamera[] cameras = obj.GetComponentsInChildren<UIDragCamera>(true);
        // The template must contain at least one UIDragCamera, even an inactive one. Only the
        // first one found gets this list's camera, so dragging a row scrolls the list.
        cameras[0].draggableCamera = m_draggableCamera;
        
        return info;
    }
    
    protected virtual void OnEnable() {
        if (m_draggableCamera != null) {
            UIViewport viewport = m_draggableCamera.GetComponent<UIViewport>();
            if (viewport != null) {
                // On every enable, the viewport is pointed again at the camera returned by
                // DialogStack.GetCamera.
                viewport.sourceCamera = DialogStack.GetCamera();
            }
        }
    }
}
