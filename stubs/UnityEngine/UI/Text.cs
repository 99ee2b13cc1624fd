// Stand-in for UnityEngine.UI's Text (engine stand-in: the string shown, nothing drawn).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
