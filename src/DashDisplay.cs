/*
 * Shows its child objects and replays their UITweener animations when a rocket dash starts. It
 * hides them when the dash ends or when the game finishes or is suspended. The tweeners are
 * gathered once in Start, so components added to the children later are not replayed.
 */
using UnityEngine;
using System.Collections.Generic;


public class DashDisplay : MonoBehaviour {
  
  [SerializeField]
  private GameObject[] m_children;
  
  // m_children に付いているUITweenerのリスト。
  private List<UITweener> m_tweener;


  private void Start () {
    EventDispatch.RegisterInterest ("OnRocketDashStart", this);
    EventDispatch.RegisterInterest ("OnRocketDashEnd", this);
    EventDispatch.RegisterInterest("OnGameSuspended", this);
    EventDispatch.RegisterInterest("OnGameFinished", this);

    m_tweener = new List<UITweener>();
    for ( int i = 0; i < m_children.Length; ++i ) {
      // Each child may carry several tweeners, and all of them go into one flat list.
      var tweeners = m_children[i].GetComponents<UITweener>();
      for ( int j = 0; j < tweeners.Length; ++j ) {
        m_tweener.Add(tweeners[j]);
      }
    }
  }


  private void Update () {
  }


  private void Event_OnGameFinished()
  {
      for (int i = 0; i < m_children.Length; ++i) {
          m_children[i].SetActive(false);
      }
  }


  private void Event_OnGameSuspended()
  {
      for (int i = 0; i < m_children.Length; ++i) {
          m_children[i].SetActive(false);
      }
  }


  private void Event_OnRocketDashStart (HeadstartMonitor.Type dashType)
  {
    for ( int i = 0; i < m_children.Length; ++i ) {
      m_children[i].SetActive(true);
    }

    for ( int i = 0; i < m_tweener.Count; ++i ) {
      // Play(true) runs each tween in the forward direction.
      m_tweener[i].Play (true);
    }
  }


  private void Event_OnRocketDashEnd (HeadstartMonitor.Type dashType)
  {
    for ( int i = 0; i < m_children.Length; ++i ) {
      m_children[i].SetActive(false);
    }
  } 
}
