using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HeyNamespace.Tests
{
    public class OptionsTests
    {
        private static string Selection(options dialog)
        {
            return string.Join(";", dialog.UserSelection.Select(p => p.Key + "=" + p.Value));
        }

        [Fact]
        public void WithoutPresetsEachOptionTakesItsDefault()
        {
            using (options dialog = new options(null))
                Assert.Equal("searchtype=or;safesearch=moderate;orderby=relevance;time=all_time", Selection(dialog));
        }

        [Fact]
        public void PresetValuesMatchIgnoringCaseAndUnknownOnesFallBack()
        {
            KeyList<string, string> presets = new KeyList<string, string>();
            presets.Add("orderby", "ViewCount");
            presets.Add("time", "yesterday");
            presets.Add("orderby", "rating");
            using (options dialog = new options(presets))
                Assert.Equal("searchtype=or;safesearch=moderate;orderby=viewCount;time=all_time", Selection(dialog));
        }

        [Fact]
        public void ClickedValueIsKeptWhenAnotherOptionIsShown()
        {
            using (options dialog = new options(null))
            {
                ListBox list = StubService.Field<ListBox>(dialog, "ctrlo_OptionsList");
                Panel panel = StubService.Field<Panel>(dialog, "ctrlo_OptionsSelectPanel");
                List<RadioButton> buttons = panel.Controls.OfType<RadioButton>().ToList();
                Assert.Equal(new[] { "Exact", "Any" }, buttons.Select(b => b.Text));

                StubService.Click(buttons[0]);
                Assert.Equal("Search will be exact on text", StubService.Field<TextBox>(dialog, "ctrlo_Description").Text);
                list.SelectedIndex = 2;
                Assert.Equal("Relevance", panel.Controls[0].Text);
                list.SelectedIndex = 0;

                Assert.True(((RadioButton)panel.Controls[0]).Checked);
                Assert.Equal("searchtype=exact;safesearch=moderate;orderby=relevance;time=all_time", Selection(dialog));
            }
        }
    }
}
