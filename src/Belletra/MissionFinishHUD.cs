/*
 * Hides four result objects at start and on every clear-off, failed-off and game-reset event. On
 * clear-on or failed-on events it forwards a message to the components on its own GameObject. The
 * message depends on the game mode and, for failure outside mission mode, on whether multiplayer
 * time attack is active. Receivers are optional, so a message nobody handles is ignored.
 */
using UnityEngine;

namespace Belletra
{
    /// <summary>
    /// ミッションが終了した時
    /// </summary>
    public class MissionFinishHUD : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_clearObj;
        [SerializeField]
        private GameObject m_failedObj;
        [SerializeField]
        private GameObject m_finishObj;
        [SerializeField]
        private GameObject m_retireObj;


        void Awake()
        {
            EventDispatch.RegisterInterest("OnMissionClearOn", this);
            EventDispatch.RegisterInterest("OnMissionClearOff", this);
            EventDispatch.RegisterInterest("OnMissionFailedOn", this);
            EventDispatch.RegisterInterest("OnMissionFailedOff", this);
            EventDispatch.RegisterInterest("ResetGameState", this);

            // Called in Awake so the objects start hidden before any mission event arrives.
            Reset();
        }


        void Reset()
        {
            m_clearObj.SetActive(false);
            m_failedObj.SetActive(false);
            m_finishObj.SetActive(false);
            m_retireObj.SetActive(false);
        }


        //--------------------------
        void Event_OnMissionClearOn()
        {
            if(GameState.GetGameMode() == GameState.GameMode.Mission) {
                // Mission mode sends "OnClick", and any other mode sends "OnPress" with true.
                SendMessage("OnClick"   , SendMessageOptions.DontRequireReceiver);
            } else {
                SendMessage("OnPress"   , true,SendMessageOptions.DontRequireReceiver);
            }
        }

        void Event_OnMissionClearOff()
        {
            Reset();
        }

        void Event_OnMissionFailedOn()
        {
            if(GameState.GetGameMode() == GameState.GameMode.Mission){
                // There are three cases: "OnDoubleClick" in mission mode, "OnPress" outside time
                // attack, and otherwise "OnSelect". The last two pass true.
                SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
            }else if(!MultiplayManager.Instance.IsTimeAttack){
                SendMessage("OnPress", true,SendMessageOptions.DontRequireReceiver);
            }else{
                SendMessage("OnSelect", true,SendMessageOptions.DontRequireReceiver);
            }
        }

        void Event_OnMissionFailedOff()
        {
            Reset();
        }
        
        void Event_ResetGameState(GameState.Mode mode)
        {
            Reset();
        }
    }
}
