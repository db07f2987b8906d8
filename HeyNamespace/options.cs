/*
 * Builds the search options from the embedded XML, applies any preset choices passed to the
 * constructor, and lets the user change them. Each option becomes a UIOptionDescription holding
 * its key, its values and the index of the selected value. The list box shows option titles.
 * Picking one redraws the panel with one radio button per value, and clicking a button stores that
 * value's index on the option. UserSelection reads the options back as key/value pairs, so
 * EnsureLoad (run by the constructor) must have filled MyOptions first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Linq;

namespace HeyNamespace
{
    public partial class options : Form
    {
        /// <summary>
        /// Filled in the same order as the list box items, so Option_OnClick can use the list's
        /// SelectedIndex as an index into this list.
        /// </summary>
        private List<UIOptionDescription> MyOptions = new List<UIOptionDescription>();
        private XmlDocument doc = new XmlDocument();
        /// <summary>
        /// Each option's title carries the key (setvalue) and a description, and its values element
        /// carries the default selected index. Each value's valueindex should equal its position,
        /// because SetOptionInPanel checks a button's position against iSelected and UserSelection
        /// uses iSelected as a list index.
        /// </summary>
        private string _xmlOptions = @"<?xml version=""1.0"" encoding=""utf-8""?>
        <options>
            <option>
                <title description='Specifies the search type based on keywords that are' setvalue='searchtype'>Search Type</title>
                <values selected='1'>
                    <value valueindex = '0' setvalue='exact' description='Search will be exact on text'>Exact</value>
                    <value valueindex = '1' setvalue='or' description='Sort is based on any of the keywords'>Any</value>
                </values>
            </option>
            <option>
                <title description='Indicates whether the search results should include restricted content' setvalue='safesearch'>Safe Search</title>
                <values selected='1'>
                    <value valueindex = '0' setvalue='none' description='provider will not perform any filtering on the search result set'>None</value>
                    <value valueindex = '1' setvalue='moderate' description='Some contents will be filtered'>Moderate</value>
                    <value valueindex = '2' setvalue='strict' description='exclude all restricted content from the result'>Strict</value>
                </values>
            </option>
            <option>
                <title description='Specifies the value that will be used to sort videos' setvalue='orderby'>Order By</title>
                <values selected='0'>
                    <value valueindex = '0' setvalue='relevance' description='Sort is based on relevance'>Relevance</value>
                    <value valueindex = '1' setvalue='published' description='Sort is based on Published'>Published</value>
                    <value valueindex = '2' setvalue='viewCount' description='Sort is based on view Count'>View Count</value>
                    <value valueindex = '3' setvalue='rating' description='Sort is based on Rating'>Rating</value>
                </values>
            </option>
            <option>
                <title description='Restricts the search to videos uploaded within the specified period' setvalue='time'>Time</title>
                <values selected='3'>
                    <value valueindex = '0' setvalue='today' description='Returns the videos uploaded today'>Today</value>
                    <value valueindex = '1' setvalue='this_week' description='Returns the videos uploaded this week'>This Week</value>
                    <value valueindex = '2' setvalue='this_month' description='Returns the videos uploaded this month'>This Month</value>
                    <value valueindex = '3' setvalue='all_time' description='Returns the videos uploaded Any time'>Any Time</value>
                </values>
            </option>
        </options>";

        /// <summary>
        /// valueSelections may be null, and then every option starts at the selected index given in
        /// the XML.
        /// </summary>
        public options(KeyList<string , string>  valueSelections)
        {
            InitializeComponent();
            EnsureLoad(valueSelections);
        }

        /// <summary>
        /// Maps each option key to the setvalue of its selected value. With XML defaults and no
        /// changes this yields searchtype=or, safesearch=moderate, orderby=relevance,
        /// time=all_time. iSelected must be within the option's value list.
        /// </summary>
        public KeyList<string, string> UserSelection
        {
            get {
                AppError.Assert(MyOptions.Any() , "KeyList");
                KeyList<string, string> k_v = new KeyList<string, string>();

                foreach (UIOptionDescription op in MyOptions)
                {
                    k_v.Add(op._SetValue ,  op.possibleValues[op.iSelected]._SetValue);
                }

                return k_v;
            }
        }

        /// <summary>
        /// Parses _xmlOptions into MyOptions, resolves each option's starting selection, fills the
        /// list box, then shows the first option.
        /// </summary>
        private void EnsureLoad(KeyList<string, string> valueSelections)
        {
            doc.LoadXml(_xmlOptions);
            XmlNode rootNode = doc.SelectSingleNode("options");
            XmlNodeList optionNodes = rootNode.SelectNodes("option");

            foreach (XmlNode no in optionNodes)
            {
                XmlNode possibleValueNode = no.SelectSingleNode("values");
                XmlNode titleNode = no.SelectSingleNode("title");
                // -1 means no preset matched; the XML default is used after the value loop.
                int iSelected = -1;
                
                string selectSetValue = titleNode.Attributes["setvalue"].Value;
                AppError.Assert(titleNode.InnerText.Length > 0 && selectSetValue.Length >0 && titleNode.Attributes["description"].Value.Length > 0 ,
                    "Values in the xml should be set");

                UIOptionDescription selectOption = new UIOptionDescription(titleNode.InnerText,
                        selectSetValue , titleNode.Attributes["description"].Value, 0);

                //Get the Kv of this option if any
                string defaultKvSet = string.Empty;
                if (valueSelections != null)
                {
                    // Presets are matched on the option key (the title's setvalue). If the key
                    // appears more than once, the first entry wins.
                    var presetValues = (from sel in valueSelections
                                        where sel.Key == selectSetValue
                                        select sel.Value);

                    if (presetValues.Any())
                    {
                        defaultKvSet = presetValues.First();
                    }
                }

                XmlNodeList valueNodes = possibleValueNode.SelectNodes("value");
                foreach (XmlNode vNo in valueNodes)
                {
                    AppError.Assert(vNo.Attributes["valueindex"].Value.Length > 0 && vNo.Attributes["description"].Value.Length > 0
                         && vNo.Attributes["setvalue"].Value.Length > 0,
                        "EnsureLoad");
                    int iValueIndex = 0;
                    // If valueindex does not parse, TryParse leaves 0.
                    int.TryParse(vNo.Attributes["valueindex"].Value, out iValueIndex);
                    UIValueDescription selectable = new UIValueDescription(
                            vNo.InnerText,
                            iValueIndex,
                            vNo.Attributes["setvalue"].Value,
                            vNo.Attributes["description"].Value
                            );

                    if (!string.IsNullOrEmpty(defaultKvSet))
                    {
                        // The comparison ignores case, so a preset "STRICT" for safesearch matches
                        // 'strict' and sets iSelected to 2. If several values matched, the last
                        // one would win.
                        if (string.Compare(vNo.Attributes["setvalue"].Value, defaultKvSet, true) == 0)
                        {
                            int.TryParse(vNo.Attributes["valueindex"].Value, out iSelected);
                        }
                    }
                    selectOption.possibleValues.Add(selectable);
                }

                // No preset, or no value matched it, so the values element's selected attribute is
                // used, e.g. 3 (Any Time) for the time option. If it does not parse, iSelected
                // becomes 0.
                if (iSelected == -1)
                {
                    int.TryParse(possibleValueNode.Attributes["selected"].Value, out iSelected);
                }
                selectOption.iSelected = iSelected;
                MyOptions.Add(selectOption);
            }

            // The handler is attached only after the items are filled in. Populating the list
            // therefore does not trigger SetTabValues; a selection by mouse or keys does.
            this.ctrlo_OptionsList.SelectedIndexChanged += new System.EventHandler(this.ctrlo_OptionsList_SelectedIndexChanged);
            foreach (UIOptionDescription ui in MyOptions)
                ctrlo_OptionsList.Items.Add(ui._Text);

            ctrlo_OptionsList.SelectedIndex = 0;

            string firstOption = ctrlo_OptionsList.SelectedItem.ToString();
            this.SetTabValues(firstOption);
        }

        /// <summary>
        /// Redraws the panel for whichever option title is now selected in the list.
        /// </summary>
        private void ctrlo_OptionsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string uiInItem = ctrlo_OptionsList.SelectedItem.ToString();
            SetTabValues(uiInItem);
        }

        private void SaveCurrentValues(int index)
        {

        }

        /// <summary>
        /// Finds the option by its display title, so the titles need to be unique; if several
        /// match, the first is used. If none match, it returns and leaves the label and panel as
        /// they were.
        /// </summary>
        private void SetTabValues(string option)
        {
            var setAsOption = from ui in MyOptions
                              where ui._Text == option
                              select ui;
            AppError.Assert(setAsOption.Any(), "Error, Can't find the user option");

            if (!setAsOption.Any())
                return;

            var toSet = setAsOption.First();

            ctrlo_Label.Text = toSet._TitleDescription;
            this.SetOptionInPanel(toSet.possibleValues, toSet.iSelected);
        }

        /// <summary>
        /// Rebuilds the panel with one radio button per value and keeps the list in
        /// currentPossibleValues for Option_OnClick.
        /// </summary>
        private void SetOptionInPanel(List<UIValueDescription> possibleValues, int selected)
        {
            currentPossibleValues = possibleValues;

            int panelWidth = ctrlo_OptionsSelectPanel.Width;
            int panelHeight = ctrlo_OptionsSelectPanel.Height;

            ctrlo_OptionsSelectPanel.SuspendLayout();
            // Disposing a control removes it from its parent's Controls collection, so this loop
            // shrinks the collection each time and stops once it is empty.
            while (ctrlo_OptionsSelectPanel.Controls.Count > 0)
                ctrlo_OptionsSelectPanel.Controls[0].Dispose();
            ctrlo_OptionsSelectPanel.Controls.Clear();

            int index = 0;

            foreach (UIValueDescription u in possibleValues)
            {
                RadioButton rbutton = new RadioButton();
                // Buttons are stacked 20 pixels apart from y = 10, e.g. the third value (index 2)
                // sits at y = 50.
                rbutton.Location = new System.Drawing.Point(10, index * 20 + 10);
                rbutton.Text = u._Text;
                rbutton.TabIndex = index;
                rbutton.AccessibleDescription = u._Description;
                // The button's position is compared with selected. If selected is outside the
                // list, no button is checked and ctrlo_Description keeps its old text.
                if (index == selected)
                {
                    rbutton.Checked = true;
                    ctrlo_Description.Text = u._Description;
                }

                ctrlo_OptionsSelectPanel.Controls.Add(rbutton);
                // The handler is attached after Checked is set, and setting Checked does not raise
                // Click, so building the panel never changes the stored selection.
                rbutton.Click += new System.EventHandler(this.Option_OnClick);
                index++;
            }

            ctrlo_OptionsSelectPanel.ResumeLayout();
        }

        /// <summary>
        /// Finds the clicked value by its button text, using a case-sensitive comparison. It shows
        /// that value's description and stores its valueindex as the selection of the option
        /// highlighted in the list.
        /// </summary>
        private void Option_OnClick(object sender, EventArgs e)
        {
            AppError.Assert(sender is RadioButton, "Option_OnClick sender is button check");
            AppError.Assert(currentPossibleValues != null ,"null");
            
            string uiTitle = (sender as RadioButton).Text;
            var uiPossibleSel = from u in currentPossibleValues
                                where string.Compare(u._Text, uiTitle) == 0
                                select u;
            AppError.Assert(uiPossibleSel != null && uiPossibleSel.Any() , "null UIValueDescriptionVar");
            UIValueDescription newSelection = uiPossibleSel.First();

            if (uiPossibleSel != null && uiPossibleSel.Any())
            {
                ctrlo_Description.Text = newSelection._Description;
            }

            // Works only while MyOptions and the list box items keep the same order.
            var currentOption = MyOptions[ctrlo_OptionsList.SelectedIndex];
            currentOption.iSelected = newSelection._ValueIndex;
        }

        /// <summary>
        /// Appends an item and moves the selection back to the first entry.
        /// </summary>
        private void AddEntryToList(string entry)
        {
            ctrlo_OptionsList.Items.Add(entry);
            ctrlo_OptionsList.SelectedIndex = 0;
        }

    }
}
