/*
 * Button that loads a configured scene: a click plays the base sound and raises onClick, then
 * dispatches the load signal with m_SceneID. When EnableBackService is set, the button also
 * registers with the back-button service in AddListeners and unregisters in RemoveListeners. A
 * back press then dispatches the same scene load.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace TabTale.Zenmenia
{
    public class GameLoadSceneButton : CCButton,IBackButtonListener
    {
        public GameSceneID m_SceneID;

        /// <summary>
        /// Read in both listener methods, so registration and removal stay paired only if it does
        /// not change between them.
        /// </summary>
        public bool EnableBackService = true;

        #region Signal

        //场景载入
        [Inject]
        public GameLoadLevelSignal loadLevelSignal { get; set; }

        #endregion

        protected override void OnButtonClick()
        {
            base.OnButtonClick();

            loadLevelSignal.Dispatch(m_SceneID);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            if (EnableBackService)
                SubscribeToBackButtonEvent();
        }
        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            if (EnableBackService)
                UnSubscribeFromBackButtonEvent();
        }

        [Inject]
        public BackButtonService backButtonService { get; set; }

        public void SubscribeToBackButtonEvent()
        {
            backButtonService.AddListener(this);
        }

        public void UnSubscribeFromBackButtonEvent()
        {
            backButtonService.RemoveListener(this);
        }

        public bool HandleBackButtonPress()
        {
            //返回主页
            loadLevelSignal.Dispatch(m_SceneID);

            return true;
        }
    }
}
