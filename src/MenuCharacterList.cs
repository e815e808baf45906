/*
 * Drives the character selection list: on enable it takes the current character as the selection,
 * shows only list items whose open period contains the current time, points the drag viewport at
 * the dialog camera and re-sorts the grid. The selection lives in a static field that select
 * buttons write and other views read. Changes are broadcast as the OnCharacterSelect event, which
 * this class also handles to toggle the locked and unlocked markers.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuCharacterList : MonoBehaviour
{
    [SerializeField]
    private UIDraggableCamera m_draggableCamera;

    [SerializeField]
    private UIGrid m_displayGrid;

    [SerializeField]
    private GameObject[] m_checkUnlock;

    [SerializeField]
    private GameObject[] m_characterListItems;

    static CharacterManager.Type s_selectedCharacterIndex = CharacterManager.Type.FiveKnights;

    public static CharacterManager.Type CurrentCharacterSelection {
        set { s_selectedCharacterIndex = value; }
        get { return s_selectedCharacterIndex; }
    }

    public static int CurrentCharacterSelectionIndex {
        get { return (int)s_selectedCharacterIndex; }
    }

    void OnEnable()
    {
        s_selectedCharacterIndex = CharacterManager.CurrentCharacter;

        int objsLength = m_characterListItems.Length;
        for (int i = 0; i < objsLength; i++)
        {
            // The item's array position doubles as the character index for the open and close
            // dates.
            bool isShowing = this.CheckNowShowing(i);
            GameObject obj = m_characterListItems[i];
            if (null != obj)
            {
                obj.SetActive(isShowing);
            }
        }

        if (m_draggableCamera != null)
        {
            UIViewport viewport = m_draggableCamera.GetComponent<UIViewport>();
            if (viewport != null) {
                viewport.sourceCamera = DialogStack.GetCamera();
            }
        }
        if (null != this.m_displayGrid)
        {
            this.m_displayGrid.sorted = true;
            this.m_displayGrid.Reposition();
        }

        EventDispatch.RegisterInterest("OnCharacterSelect", this);
        StartCoroutine(InitializeCharacterSelect());
    }

    IEnumerator InitializeCharacterSelect()
    {
        // Waiting one frame before firing lets listeners enabled in the same frame register first.
        yield return null;
        EventDispatch.GenerateEvent("OnCharacterSelect");
    }

    void OnDisable()
    {
        EventDispatch.UnregisterInterest("OnCharacterSelect", this);
    }

    bool CheckNowShowing(int characterIndex)
    {
        // Server time is estimated as local Unix time plus the stored time difference.
        long now = Belletra.Utility.GetCurrentUnixTime() + BelletraComponents.Instance.TimeDifference;
        long startDate = Belletra.DataMediator.GetCharacterOpenDateByIndex(characterIndex);
        long endDate = Belletra.DataMediator.GetCharacterCloseDateByIndex(characterIndex);
        return Belletra.Utility.IsWithinPeriod(now, startDate, endDate);
    }

    void Event_OnCharacterSelect()
    {
        ServerCharacterState state = ServerInterface.PlayerState.CharacterState(s_selectedCharacterIndex);

        // Entry 0 is shown for an unlocked character and entry 1 otherwise; with fewer than two
        // entries nothing changes.
        if (null != m_checkUnlock && m_checkUnlock.Length >= 2)
        {
            m_checkUnlock[0].SetActive(state.Status == ServerCharacterState.CharacterStatus.Unlocked);
            m_checkUnlock[1].SetActive(state.Status != ServerCharacterState.CharacterStatus.Unlocked);
        }
    }
}
