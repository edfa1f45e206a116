/*
 * Tests the debug licence window through its controls: they find each control by its field name,
 * set it or click it, then check what reached the Caller fake. Three tests open the window modally
 * through the kernel, as the product does, and Modal.Run acts on it once it shows. Two tests build
 * DebugLicenseWindow directly and inspect it without showing it. The loaded state is a trial debug
 * licence with two features unless a test replaces it first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ninject;
using Xunit;
using ZalriLio.SqlPrompt.Licensing.DebugLicense;

namespace ZalriLio.SqlPrompt.Licensing.Client.Tests
{
    public class DebugLicenseWindowTests
    {
        /// <summary>
        /// The features are given out of display order; the window still reports its selected items
        /// in list order.
        /// </summary>
        private readonly Caller _caller = new Caller
        {
            LoadedState = new DebugLicenseState(true, LicenseType.Trial,
                new[] { LicenseFeature.PlatformSnippetSharing, LicenseFeature.BulkFormatting })
        };

        /// <summary>
        /// Only ShowLicensingUI is counted; the client's other members throw, so a test fails if
        /// the window asks the client for a licence or token.
        /// </summary>
        private readonly ManagedClient _client = new ManagedClient();

        /// <summary>
        /// The search includes nested controls, and Single throws unless exactly one control has
        /// the name, so a renamed field fails at once.
        /// </summary>
        private static T Find<T>(Form window, string name) where T : Control => (T)window.Controls.Find(name, true).Single();

        /// <summary>
        /// In WinForms, PerformClick raises Click only when the button can be selected, so a
        /// disabled button does nothing.
        /// </summary>
        private static void Click(Form window, string name) => Find<Button>(window, name).PerformClick();

        /// <summary>
        /// Opens the window as the product does, through the kernel, and acts on it; true when it closed.
        /// </summary>
        private bool ShowWindow(Action<Form> act)
        {
            // A fresh kernel is built each time, bound to the same Caller, so Load gives whatever
            // LoadedState holds when the window opens.
            var debugClient = _caller.CreateKernel().Get<IDebugLicensingClient>();
            // Run returns false if it had to close the window itself after its timeout, so a true
            // result means the act's own click closed it.
            return Modal.Run(() => debugClient.ShowLicensingUI(_client), act);
        }

        [Fact]
        public void ShowLicensingUI_OpensTheLoadedStateAndSavesTheChosenOne()
        {
            Assert.True(ShowWindow(window =>
            {
                // Each control reflects the loaded state: the checkbox from UseDebugLicense, the
                // type by display text and the features as selected items.
                Assert.True(Find<CheckBox>(window, "_useDebugLicenseCheckBox").Checked);
                Assert.Equal("Trial", Find<ComboBox>(window, "_licenseTypeDropDownList").Text);
                var features = Find<ListBox>(window, "_licenseFeaturesListBox");
                Assert.Equal(new[] { "Bulk Formatting", "Platform Snippet Sharing" },
                    features.SelectedItems.Cast<object>().Select(item => item.ToString()));
                // Index 0 of the sorted list is Bulk Code Analysis; the window must allow multiple
                // selection, so this adds a third feature rather than replacing the selection.
                features.SetSelected(0, true);
                // Index 0 of the alphabetical type list is Paid, so the type changes from Trial to
                // Paid.
                Find<ComboBox>(window, "_licenseTypeDropDownList").SelectedIndex = 0;
                // Save must both store the state and close the window; ShowWindow's result checks
                // the close.
                Click(window, "_saveButton");
            }));

            // Single fails unless exactly one save happened.
            var saved = _caller.SavedStates.Single();
            Assert.True(saved.UseDebugLicense);
            Assert.Equal(LicenseType.Paid, saved.LicenseType);
            // The three features come back in list order, which here matches enum order too, not
            // in the order they were loaded or picked.
            Assert.Equal(
                new[] { LicenseFeature.BulkCodeAnalysis, LicenseFeature.BulkFormatting, LicenseFeature.PlatformSnippetSharing },
                saved.EnabledFeatures);
            // Save passes the flag to the source checker once; it is true because the checkbox
            // stayed checked.
            Assert.Equal(new[] { true }, _caller.UseDebugLicenseFlags);
        }

        [Fact]
        public void Window_ListsTypesAndFeaturesByDisplayText()
        {
            // The Caller fills every service parameter, so their order does not matter; using
            // disposes the window, which is never shown.
            using (var window = new DebugLicenseWindow(_caller, _caller, _caller, _client))
            {
                // Types are sorted by display text, not by enum order, which is Unlicensed, Trial,
                // Paid.
                Assert.Equal(new[] { "Paid", "Trial", "Unlicensed" },
                    Find<ComboBox>(window, "_licenseTypeDropDownList").Items.Cast<object>().Select(item => item.ToString()));
                // Feature names get spaces between words and are sorted, so Platform Snippet
                // Sharing comes before Platform Style Sharing although the enum declares them the
                // other way round.
                Assert.Equal(
                    new[] { "Bulk Code Analysis", "Bulk Formatting", "Cross Product Integration", "Platform Snippet Sharing", "Platform Style Sharing" },
                    Find<ListBox>(window, "_licenseFeaturesListBox").Items.Cast<object>().Select(item => item.ToString()));
            }
        }

        [Fact]
        public void CheckBox_EnablesEitherTheDebugGroupOrTheManageButton()
        {
            using (var window = new DebugLicenseWindow(_caller, _caller, _caller, _client))
            {
                var group = Find<GroupBox>(window, "_debugLicenseGroupBox");
                var manageButton = Find<Button>(window, "_manageZalrilioLicenseButton");
                // With the debug licence on, the group is editable and the client's own UI is out
                // of reach.
                Assert.True(group.Enabled);
                Assert.False(manageButton.Enabled);

                // Setting Checked in code raises the change event, so the window must react to
                // that event and not only to clicks for the controls to swap.
                Find<CheckBox>(window, "_useDebugLicenseCheckBox").Checked = false;

                Assert.False(group.Enabled);
                Assert.True(manageButton.Enabled);
            }
        }

        [Fact]
        public void Cancel_ClosesAndSavesNothing()
        {
            // Cancel must close the window without saving a state or setting the flag.
            Assert.True(ShowWindow(window => Click(window, "_cancelButton")));

            Assert.Empty(_caller.SavedStates);
            Assert.Empty(_caller.UseDebugLicenseFlags);
        }

        [Fact]
        public void ManageButton_OpensTheClientsLicensingUI()
        {
            // With the debug licence on, the manage button would be disabled and PerformClick
            // would not fire, so LicensingUIShown would stay 0.
            _caller.LoadedState = new DebugLicenseState(false, LicenseType.Unlicensed, new LicenseFeature[0]);
            Assert.True(ShowWindow(window =>
            {
                Click(window, "_manageZalrilioLicenseButton");
                // Closing here ends the modal loop; a window left open would be closed by Run's
                // timeout, and ShowWindow would return false.
                window.Close();
            }));

            // Exactly one call reached the client.
            Assert.Equal(1, _client.LicensingUIShown);
        }

        /// <summary>
        /// Records the manage button's call, which the stand-in would answer with a message box.
        /// </summary>
        private sealed class ManagedClient : ILicensingClient
        {
            public int LicensingUIShown;

            public License GetLicense() => throw new NotSupportedException();
            public void RefreshLicense() => throw new NotSupportedException();
            public void ShowLicensingUI() => LicensingUIShown++;
            public string GetAuthorizationToken() => throw new NotSupportedException();
        }
    }
}
