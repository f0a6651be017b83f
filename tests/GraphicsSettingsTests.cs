using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

namespace ROTTLauncher.Tests
{
    // GraphicsSettings' constructor reaches Application.Current, so the tests create it without
    // running the constructor and use only its own members.
    public class GraphicsSettingsTests
    {
        private static readonly string[] Tiers = { "Low", "Medium", "High", "Ludicrous" };
        private static readonly string[] Switches = { "Off", "On" };

        private static GraphicsSettings NewSettings()
        {
            return (GraphicsSettings)RuntimeHelpers.GetUninitializedObject(typeof(GraphicsSettings));
        }

        private static PropertyInfo Label(string setting)
        {
            return typeof(GraphicsSettings).GetProperty("Public" + setting);
        }

        private static PropertyInfo Line(string setting)
        {
            return typeof(GraphicsSettings).GetProperty(setting, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        [Fact]
        public void EveryLabelWrittenIsReadBackAsThatLabel()
        {
            GraphicsSettings settings = NewSettings();
            int checkedSettings = 0;

            foreach (string setting in settings.GetGraphicsPropertiesList())
            {
                // A label the setting doesn't know is stored as "", which reads as its default label:
                // "Medium" for a tiered setting, "Off" for a switch.
                Label(setting).SetValue(settings, "unknown");
                Assert.Equal("", Line(setting).GetValue(settings));
                string defaultLabel = (string)Label(setting).GetValue(settings);
                // The normal map and specular groups are set together with their texture group, and
                // bAllowSeparateTranslucency, which has no row on the page, stores False for both labels.
                if (defaultLabel == "" || setting == "bAllowSeparateTranslucency")
                {
                    continue;
                }

                Assert.Contains(defaultLabel, new[] { "Medium", "Off" });
                foreach (string label in defaultLabel == "Medium" ? Tiers : Switches)
                {
                    Label(setting).SetValue(settings, label);
                    Assert.StartsWith(setting + "=", (string)Line(setting).GetValue(settings));
                    Assert.Equal(label, Label(setting).GetValue(settings));
                }
                checkedSettings++;
            }

            Assert.Equal(39, checkedSettings);
        }

        [Fact]
        public void APresetShowsItsOwnLabelOnEveryTieredRow()
        {
            foreach (string tier in Tiers)
            {
                GraphicsSettings settings = NewSettings();
                // The preset sets its values first; its ini write after that needs the running
                // window, so its failure here is ignored.
                Record.Exception(() => settings.SetGraphichSetting(tier.ToLower()));

                foreach (string setting in settings.GetGraphicsPropertiesList())
                {
                    GraphicsSettings blank = NewSettings();
                    Line(setting).SetValue(blank, "");
                    if (Line(setting).GetValue(settings) != null && (string)Label(setting).GetValue(blank) == "Medium")
                    {
                        Assert.Equal(tier + " " + setting, Label(setting).GetValue(settings) + " " + setting);
                    }
                }
            }
        }

        [Fact]
        public void AnIniLineItDoesNotKnowReadsAsTheDefaultLabel()
        {
            GraphicsSettings settings = NewSettings();
            Line("MaxAnisotropy").SetValue(settings, "MaxAnisotropy=3");
            Line("Bloom").SetValue(settings, "Bloom=Maybe");

            Assert.Equal("Medium", settings.PublicMaxAnisotropy);
            Assert.Equal("Off", settings.PublicBloom);
        }

        [Fact]
        public void ATextureGroupKeepsItsNormalMapAndSpecularInStep()
        {
            GraphicsSettings settings = NewSettings();

            settings.PublicTEXTUREGROUP_Character = "High";

            Assert.Contains("MaxLODSize=1024,", (string)Line("TEXTUREGROUP_CharacterNormalMap").GetValue(settings));
            Assert.Contains("MaxLODSize=1024,", (string)Line("TEXTUREGROUP_CharacterSpecular").GetValue(settings));
        }
    }
}
