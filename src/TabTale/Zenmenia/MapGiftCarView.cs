/*
 * Animates a car that delivers a gift to the current character's home on the map.
 * GiftCarStartSignal sets the gift sprite for a scene and runs MoveCar. MoveCar locks touch,
 * drives the car to the stop point of that home's MapCharacterView, runs MoveGift to arc the gift
 * into the house while shrinking it, and then drives the car on to the exit point. It ends by
 * restoring touch, recording the gift in HomeData and dispatching GiftCarEndSignal. The home is
 * homes[CurCharaterID - 1], so the list must be ordered by character ID starting at 1.
 */
namespace TabTale.Zenmenia
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.UI;

    public class MapGiftCarView : GameView
    {
        [SerializeField]
        private Transform m_Car;
        [SerializeField]
        private Transform m_Gift;
        [SerializeField]
        private float m_MoveSpeed = 10;
        [SerializeField]
        private float m_MiddlePosOffet = 10;
        [SerializeField]
        private List<Transform> homes;

        private RectTransform m_Transform;
        private float left;
        private float right;

        [Inject]
        public GameMainController m_MainCtrl { get; set; }
        [Inject]
        public GiftCarStartSignal mGiftCarStartSignal {get;set;}
        [Inject]
        public GiftCarEndSignal mGiftCarEndSignal {get;set;}
        [Inject]
        public GameData m_GameData {get;set;}

        protected override void Awake()
        {
            base.Awake();
            m_Transform = GetComponent<RectTransform>();

            // left is offsetMax.x minus 150 and right is offsetMin.x plus 150. Both are used as
            // local x positions for the car.
            left = m_Transform.offsetMax.x - 150;
            right = m_Transform.offsetMin.x + 150;

            CCPosition.SetLocal_X(m_Car, left);
        }


        protected override void Start()
        {
            base.Start();
        }

        protected override void AddListeners()
        {
            mGiftCarStartSignal.AddListener(MoveCarSignal);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            mGiftCarStartSignal.RemoveListener(MoveCarSignal);
            base.RemoveListeners();
        }



        void Update()
        {
            // Pressing A runs MoveCar without a signal, using whatever gift sprite is already set.
            if (CCInput.GetKeyDown(KeyCode.A))
            {
                StartCoroutine(MoveCar());
            }
        }

        Vector3 GetMiddlePos()
        {
			// Character IDs count from 1, so ID 1 uses homes[0].
			int index = ((int)GameData.CurCharaterID )- 1;

			Transform home = homes[index];
			MapCharacterView c = home.GetComponentInChildren<MapCharacterView>();
            return c.m_StopPos.position;
        }

        Vector3 GetEndPos()
        {
            int index = ((int)GameData.CurCharaterID) - 1;

            Transform home = homes[index];
            return home.transform.position;
        }

		Vector3 GetTopPos ()
		{
			int index = ((int)GameData.CurCharaterID) - 1;

			Transform home = homes[index];
			MapCharacterView c = home.GetComponentInChildren<MapCharacterView>();
			return c.m_TopPos.position;
		}

		float GetMoveTime(float x, float y)
        {
            // For example, 50 units at a speed of 10 gives 5 seconds.
            return Mathf.Abs(x - y) / m_MoveSpeed;
        }

        void MoveCarSignal(GameSceneID pID)
        {      
            Image giftImage = m_Gift.GetComponent<Image>();
            giftImage.sprite = HomeData.CreateGiftSprite(pID);
            giftImage.SetNativeSize();

            StartCoroutine(MoveCar());
        }

        IEnumerator MoveCar() 
        {
            m_MainCtrl.SetTouchEnable(false);
            CCPosition.SetLocal_X(m_Car, left);

            Vector3 MiddlePos = GetMiddlePos();

            // Measured in world x, because moveX below moves to a world position.
            float time = GetMoveTime(m_Car.position.x, MiddlePos.x);
            
            LeanTween.moveX(m_Car.gameObject, MiddlePos.x,time);

            yield return new WaitForSeconds(time);

            // The car waits for the gift's 2-second arc before it leaves.
            yield return StartCoroutine(MoveGift());

            // The exit leg uses a fixed speed of 533 instead of m_MoveSpeed and measures in local
            // x, matching the local target right.
            time = Mathf.Abs(m_Car.localPosition.x - right) / 533;

            LeanTween.moveLocalX(m_Car.gameObject, right, time);

            yield return new WaitForSeconds(time);

            m_MainCtrl.SetTouchEnable(true);
            // The gift has reached the pet's home: it waits in the room's bar.
            HomeData.Instance.SendGift(GameData.CurCharaterID);
            mGiftCarEndSignal.Dispatch(GameData.CurCharaterID);
        }

        IEnumerator MoveGift()
        {
            // Reset on every run because the previous run shrank the gift to zero.
            m_Gift.localPosition = Vector3.zero;
            m_Gift.localScale = Vector3.one;

            m_Gift.gameObject.SetActive(true);

            Vector3 MiddlePos = GetMiddlePos();
            
			// The first and last points are doubled as spline control points, so the arc starts at
			// the gift and ends at the home.
			Vector3[] tv3Arr = new Vector3[]{ m_Gift.position, m_Gift.position, GetTopPos(), GetEndPos(), GetEndPos()};

			LeanTween.moveSpline(m_Gift.gameObject, tv3Arr, 2).setEase( LeanTweenType.easeInQuad );
			// The gift shrinks to zero while it travels, so it looks like it enters the house. It
			// is hidden afterwards, and the next run sets its scale back to one above.
			LeanTween.scale (m_Gift.gameObject, Vector3.zero, 2).setEase (LeanTweenType.easeInQuad);

            yield return new WaitForSeconds(2);

            m_Gift.gameObject.SetActive(false);
        }


    }
}
