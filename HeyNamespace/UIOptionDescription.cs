using System.Collections.Generic;

namespace HeyNamespace
{
    /// <summary>
    /// One search option: its title, the key it sets, its description, the position of the
    /// chosen value and the values it offers.
    /// </summary>
    public class UIOptionDescription
    {
        public string _Text;
        public string _SetValue;
        public string _TitleDescription;
        public int iSelected;
        public List<UIValueDescription> possibleValues = new List<UIValueDescription>();

        public UIOptionDescription(string text, string setValue, string titleDescription, int selected)
        {
            _Text = text;
            _SetValue = setValue;
            _TitleDescription = titleDescription;
            iSelected = selected;
        }
    }
}
