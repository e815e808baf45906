/*
 * Drives the title loading screen around a LoadingScreenFlow. StartFlow loads each reference atlas
 * in turn, shows the fade GUI and starts the flow, and EndFlow then marks the assets loaded. The
 * flow's end-of-transition callbacks land in this class first: they run the caller's callbacks,
 * set IsReady after the transition in, and after the transition out destroy atlas textures, hide
 * the GUI and clear IsBusy. Start must run before StartFlow, since Start finds the GUI root and
 * hooks those handlers.
 */
using System.Collections;
using UnityEngine;

namespace Belletra
{
    public class TitleManager : MonoBehaviour
    {
        [SerializeField]
        private LoadingScreenFlow m_screenFlow;

        private GameObject m_screenFlowGUI;

        [SerializeField]
        private ReferenceAtlas[] m_refAtlas;

        [SerializeField]
        private GameObject m_pressStart;

        /// <summary>
        /// Kept here rather than on m_screenFlow, because Start points the flow's end callbacks at
        /// this class's handlers, which call these and then update IsReady or IsBusy.
        /// </summary>
        private LoadingScreenFlow.TransitionEvent m_transitionInEnd;
        private LoadingScreenFlow.TransitionEvent m_transitionOutEnd;

        private static TitleManager m_instance = null;

        public static TitleManager Instance
        {
            get { return m_instance; }
        }
        
        public bool IsBusy { get; private set; }
        public bool IsReady { get; private set; }

        public LoadingScreenFlow.TransitionEvent TransitionInStart
        {
            set
            {
                m_screenFlow.TransitionInStart = value;
            }
        }

        public LoadingScreenFlow.TransitionEvent TransitionInEnd
        {
            set
            {
                m_transitionInEnd = value;
            }
        }

        public LoadingScreenFlow.TransitionEvent TransitionOutStart
        {
            set
            {
                m_screenFlow.TransitionOutStart = value;
            }
        }

        public LoadingScreenFlow.TransitionEvent TransitionOutEnd
        {
            set
            {
                m_transitionOutEnd = value;
            }
        }

        /// <summary>
        /// isDelay is passed through Load to m_screenFlow.StartFlow; IsBusy stays true until the
        /// transition-out handler clears it.
        /// </summary>
        public void StartFlow( bool isDelay )
        {
            IsBusy = true;
            IsReady = false;

            m_pressStart.SetActive(false);

            StartCoroutine( Load( isDelay ) );
        }

        public void StartFlow()
        {
            StartFlow( false );
        }

        public void EndFlow()
        {
            m_screenFlow.AssetsLoaded = true;
        }

        public void WaitPressStart()
        {
            m_pressStart.SetActive(true);
        }

        /// <summary>
        /// True whenever the press-start object is inactive, so it also reads true after Start or
        /// StartFlow hide it and before WaitPressStart shows it.
        /// </summary>
        public bool IsPressStart()
        {
            return !m_pressStart.activeSelf;
        }

        private void Start()
        {
            m_instance = this;

            IsBusy = false;
            IsReady = false;

            LoadingScreenTypeFade fade = Utils.GetComponentInChildren<LoadingScreenTypeFade>(m_screenFlow.gameObject);
            m_screenFlowGUI = fade.RootObject.gameObject;

            m_screenFlow.TransitionInEnd = OnIdentTransitionInFinished;
            m_screenFlow.TransitionOutEnd = OnIdentTransitionOutFinished;

            m_pressStart.SetActive(false);
        }


        private void OnIdentTransitionInFinished( int identIndex, int indexCount )
        {
            if( m_transitionInEnd != null )
            {
                m_transitionInEnd( identIndex, indexCount );
            }
           
            IsReady = true;
        }

        private void OnIdentTransitionOutFinished( int identIndex, int indexCount )
        {
            if( m_transitionOutEnd != null )
            {
                m_transitionOutEnd( identIndex, indexCount );
            }

            for( int i = 0; i < m_refAtlas.Length; ++i )
            {
                ReferenceAtlas ra = m_refAtlas[i];
                // Atlas textures are released only once the transition out has finished.
                ra.DestroyTexture( true );
            }

            m_screenFlowGUI.SetActive( false );

            IsBusy = false;
        }


        private IEnumerator Load( bool isDelay )
        {
            bool isOnlyResources = true;

            for( int i = 0; i < m_refAtlas.Length; ++i )
            {
                ReferenceAtlas ra = m_refAtlas[i];
                // Each atlas update finishes before the next one starts, and the GUI is shown only
                // after all of them are done.
                yield return StartCoroutine( ra.UpdateAtlas( isOnlyResources ) );
            }

            Audio.UpdateMenuAudio( m_screenFlowGUI );

            m_screenFlowGUI.SetActive( true );
            // Reset here; EndFlow is what sets it back to true.
            m_screenFlow.AssetsLoaded = false;
            m_screenFlow.StartFlow( isDelay );
        }
   
        private void Trigger_PressStart()
        {
            m_pressStart.SetActive(false);
        }

    }
}
