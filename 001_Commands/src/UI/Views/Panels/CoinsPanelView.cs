using System;
using System.Collections;
using System.Collections.Generic;
using Zenject;
using UI.Framework.Core.Panels;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Views.Panels
{
  

    /// <summary>
    /// Coins panel which can show/self hide, play FX and show coins count.
    /// </summary>
    public class CoinsPanelView : PanelView
    {
        #region Coins

        public double text
        {
            get => 0;
            set { }
        }

        #endregion

        #region Public

        public Image IconImage => default(Image);

        public Transform RewardTag => default(Transform);
        
        #endregion

        #region Events

        public event Action<bool> OnShowCoinsBarEvent;
        
        #endregion

        #region Inspector

        [SerializeField] 
        private Animator m_coinsBarAnim;

        [SerializeField] 
        private ContentSizeFitter m_contentSizeFitter;

        public ParticleSystem increaseFX;
        
        [SerializeField] 
        protected Image m_IconImage;

        [SerializeField] 
        protected List<Text> m_coinsCounters;

        [SerializeField] 
        protected RectTransform m_RewardTag;

        public string format;
        
        public float updateDuration;
        
        /// <summary>
        /// These are private without SerializeField, so Unity does not save the two counts, and
        /// they start at zero on every load.
        /// </summary>
        private int m_coinsCount;
        private int m_oldCoinsCount;
        
        #endregion

        #region Fields

        private bool m_isForceShow;
        
        private Coroutine m_HideCoinsBarCoroutine;

        #endregion

        #region Properties

		public override string ViewId => default(string);
		
		#endregion

		#region Initialization

		[Inject]
        private void Construct(Presenters.Panels.CoinsPanelPresenter presenter)
        {

        }
        
        #endregion
        
        #region Public Methods

        public void ShowIncreaseFX()
        {

        }

        /// <summary>
        /// Unity calls this when the component or its GameObject is disabled, and since it is
        /// public, other code may call it too.
        /// </summary>
        public void OnDisable()
        {

        }

        public void ForceShowCoinsBar()
        {

        }

        public void ShowCoinsBar()
        {
            
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// This runs only through StartCoroutine, and Unity stops it when the GameObject goes
        /// inactive, not when just this component is disabled.
        /// </summary>
        private IEnumerator HideCoinsBarCoroutine()
        {
            yield break;
        }

        #endregion
    }
}
