// Stand-in for the publisher SDK's per-frame driver (polls the hardware back key).
namespace TabTale
{
	using UnityEngine;

	internal class SdkUpdater : MonoBehaviour
	{
		internal BackButtonService m_BackButtonService;

		void Update()
		{
			if (m_BackButtonService != null && Input.GetKeyDown(KeyCode.Escape))
			{
				m_BackButtonService.OnBackKey();
			}
		}
	}
}
