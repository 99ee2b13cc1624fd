// Stand-in for the publisher SDK's modal manager (opens a popup prefab by resource name).
namespace TabTale
{
	using UnityEngine;

	public enum IModalMaskType
	{
		Masked
	}

	public class AppModalHandle
	{
		internal string m_Path;
		internal IModalMaskType m_Mask;

		public AppModalHandle(string path, IModalMaskType mask)
		{
			m_Path = path;
			m_Mask = mask;
		}
	}

	public interface IModalityManager
	{
		void Add(AppModalHandle handle, bool show);
	}

	public class ModalityManager : IModalityManager
	{
		public void Add(AppModalHandle handle, bool show)
		{
			Debug.Log("[popup] " + handle.m_Path);
			GameObject prefab = Resources.Load<GameObject>(handle.m_Path);
			if (prefab == null)
			{
				Debug.LogWarning("[popup] no prefab " + handle.m_Path);
				return;
			}
			Object.Instantiate(prefab);
		}
	}

	/// <summary>
	/// Sits on a modal popup; Close removes the popup.
	/// </summary>
	public class AppModalView : MonoBehaviour
	{
		public void Close()
		{
			Destroy(gameObject);
		}
	}
}
