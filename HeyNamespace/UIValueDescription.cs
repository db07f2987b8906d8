namespace HeyNamespace
{
    /// <summary>
    /// One value of a search option: its display text, its index, the value it sets and its
    /// description.
    /// </summary>
    public class UIValueDescription
    {
        public string _Text;
        public int _ValueIndex;
        public string _SetValue;
        public string _Description;

        public UIValueDescription(string text, int valueIndex, string setValue, string description)
        {
            _Text = text;
            _ValueIndex = valueIndex;
            _SetValue = setValue;
            _Description = description;
        }
    }
}
