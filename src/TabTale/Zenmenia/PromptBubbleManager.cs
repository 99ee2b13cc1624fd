using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TabTale.Zenmenia
{
    /// <summary>
    /// The feed scene's hint bubble: for a few seconds it shows one of the foods the pet likes. It
    /// shows when the scene starts (Play) and again after a disliked food (ShowPromptBubbleSignal).
    /// </summary>
    public class PromptBubbleManager : GameView
    {
        private const float ShowTime = 3f;

        [Inject]
        public ShowPromptBubbleSignal m_ShowPromptBubbleSignal { get; set; }

        /// <summary>
        /// The bubble, hidden while no hint shows.
        /// </summary>
        [SerializeField]
        private GameObject m_Bubble;

        /// <summary>
        /// Takes the picture of the hinted food.
        /// </summary>
        [SerializeField]
        private Image m_Icon;

        private Dictionary<GameItemID, Transform> m_ItemDic = new Dictionary<GameItemID, Transform>();

        protected override void AddListeners()
        {
            base.AddListeners();
            m_ShowPromptBubbleSignal.AddListener(Play);
        }

        protected override void RemoveListeners()
        {
            m_ShowPromptBubbleSignal.RemoveListener(Play);
            base.RemoveListeners();
        }

        /// <summary>
        /// The liked foods, each with its button in the food grid.
        /// </summary>
        public void UpdateItemDic(Dictionary<GameItemID, Transform> dic)
        {
            m_ItemDic = dic;
        }

        /// <summary>
        /// Shows one liked food, picked at random.
        /// </summary>
        public void Play()
        {
            if (m_ItemDic.Count == 0)
                return;
            List<GameItemID> items = new List<GameItemID>(m_ItemDic.Keys);
            GameItemID item = items[Random.Range(0, items.Count)];
            StopAllCoroutines();
            StartCoroutine(ShowBubble(item));
        }

        private IEnumerator ShowBubble(GameItemID item)
        {
            Debug.Log("[prompt] " + item);
            if (m_Bubble != null)
            {
                Image food = m_ItemDic[item].GetComponent<Image>();
                if (m_Icon != null && food != null)
                {
                    m_Icon.sprite = food.sprite;
                }
                m_Bubble.SetActive(true);
            }
            yield return new WaitForSeconds(ShowTime);
            if (m_Bubble != null)
            {
                m_Bubble.SetActive(false);
            }
        }
    }
}
