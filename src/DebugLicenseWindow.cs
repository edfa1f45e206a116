/*
 * Modal dialog that loads a saved debug license state into a check box, a license-type drop-down
 * and a multi-select feature list, then writes the edited state back on Save. The constructor
 * builds the controls and fills them from the loader's state, and only then sets which controls
 * are enabled. The check box switches the user between editing the debug license group and opening
 * the real license manager. Enum values are wrapped in Item<T>, so the lists show spaced names,
 * sort by that text and match saved values by enum value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZalriLio.SqlPrompt.Licensing.DebugLicense;
using ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Loading;
using ZalriLio.SqlPrompt.Licensing.DebugLicense.IO.Saving;

namespace ZalriLio.SqlPrompt.Licensing.Client
{
    internal class DebugLicenseWindow : Form
    {
        private readonly ILicenseSourceChecker _licenseSourceChecker;
        private readonly IDebugLicenseStateSaver _debugLicenseStateSaver;
        private readonly ILicensingClient _licensingClient;

        private IContainer components;

        #region Designer Windows Forms UserControls

        private CheckBox _useDebugLicenseCheckBox;
        private Button _manageZalrilioLicenseButton;
        private GroupBox _debugLicenseGroupBox;
        private ListBox _licenseFeaturesListBox;
        private ComboBox _licenseTypeDropDownList;
        private Button _saveButton;
        private Button _cancelButton;

        #endregion

        public DebugLicenseWindow(
            ILicenseSourceChecker licenseSourceChecker,
            IDebugLicenseStateLoader debugLicenseStateLoader,
            IDebugLicenseStateSaver debugLicenseStateSaver,
            ILicensingClient licensingClient)
        {
            // The controls must exist before PopulateInitialData touches them, so this call comes
            // first.
            InitializeComponent();
            _licenseSourceChecker = licenseSourceChecker;
            _debugLicenseStateSaver = debugLicenseStateSaver;
            _licensingClient = licensingClient;

            // The stored state is read once, here; later changes to it show only in a newly built
            // window.
            PopulateInitialData(debugLicenseStateLoader.Load());
            SetUiState();
        }

        private void PopulateInitialData(DebugLicenseState licenseState)
        {
            // This is set before the CheckedChanged handler is attached at the end of this method,
            // so loading the value does not run SetUiState; the constructor calls it explicitly
            // instead.
            _useDebugLicenseCheckBox.Checked = licenseState.UseDebugLicense;

            // Every enum value becomes an item sorted by its display text with ordinal comparison,
            // not by its numeric value.
            var licenseTypes = from type in (LicenseType[])Enum.GetValues(typeof(LicenseType))
                select new Item<LicenseType>(type) into item
                orderby item
                select item;
            _licenseTypeDropDownList.Items.AddRange(licenseTypes.Cast<object>().ToArray());
            // A new Item is enough here because the ComboBox matches it through Equals, which
            // compares Value, and selects the existing equal entry.
            _licenseTypeDropDownList.SelectedItem = new Item<LicenseType>(licenseState.LicenseType);

            var licenseFeatures = from feature in (LicenseFeature[])Enum.GetValues(typeof(LicenseFeature))
                select new Item<LicenseFeature>(feature) into item
                orderby item
                select item;
            _licenseFeaturesListBox.Items.AddRange(licenseFeatures.Cast<object>().ToArray());

            // Each enabled feature is found by value equality, so the list's own item instances
            // are the ones selected.
            foreach (var selectedFeatureIndex in from feature in licenseState.EnabledFeatures
                select _licenseFeaturesListBox.Items.IndexOf(new Item<LicenseFeature>(feature)))
            {
                _licenseFeaturesListBox.SetSelected(selectedFeatureIndex, true);
            }

            _useDebugLicenseCheckBox.CheckedChanged += OnUseDebugLicenseCheckBoxCheckedChanged;
        }

        private void SetUiState()
        {
            // With the debug license on, its settings can be edited and the real license manager
            // button is disabled; with it off, the reverse.
            _debugLicenseGroupBox.Enabled = _useDebugLicenseCheckBox.Checked;
            _manageZalrilioLicenseButton.Enabled = !_useDebugLicenseCheckBox.Checked;
        }

        private void OnManageZalrilioLicenseButtonClicked(object sender, EventArgs e)
        {
            _licensingClient.ShowLicensingUI();
        }

        private void OnSaveButtonClicked(object sender, EventArgs e)
        {
            var useDebugLicense = _useDebugLicenseCheckBox.Checked;

            var selectedLicenseType = ((Item<LicenseType>)_licenseTypeDropDownList.SelectedItem).Value;

            // With MultiExtended selection this gathers every highlighted feature; when none is
            // selected the array is empty.
            var selectedFeatures = (from Item<LicenseFeature> item in _licenseFeaturesListBox.SelectedItems
                select item.Value).ToArray();

            var updatedLicenseState = new DebugLicenseState(useDebugLicense, selectedLicenseType, selectedFeatures);

            // The state is persisted before the checker is told whether to use the debug license,
            // and only then does the window close.
            _debugLicenseStateSaver.Save(updatedLicenseState);

            _licenseSourceChecker.SetUseDebugLicense(updatedLicenseState.UseDebugLicense);

            Close();
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            // _cancelButton is also the form's CancelButton with DialogResult.Cancel, so Escape
            // closes the dialog without saving.
            Close();
        }

        private void OnUseDebugLicenseCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            SetUiState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Label licenseTypeLabel;
            Label licenseFeaturesLabel;
            var resources = new ComponentResourceManager(typeof(DebugLicenseWindow));
            _useDebugLicenseCheckBox = new CheckBox();
            _manageZalrilioLicenseButton = new Button();
            _debugLicenseGroupBox = new GroupBox();
            _licenseFeaturesListBox = new ListBox();
            _licenseTypeDropDownList = new ComboBox();
            _saveButton = new Button();
            _cancelButton = new Button();
            licenseTypeLabel = new Label();
            licenseFeaturesLabel = new Label();
            _debugLicenseGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // licenseTypeLabel
            // 
            licenseTypeLabel.AutoSize = true;
            licenseTypeLabel.Location = new Point(6, 26);
            licenseTypeLabel.Name = "label1";
            licenseTypeLabel.Size = new Size(70, 13);
            licenseTypeLabel.TabIndex = 0;
            licenseTypeLabel.Text = "License type:";
            // 
            // licenseFeaturesLabel
            // 
            licenseFeaturesLabel.AutoSize = true;
            licenseFeaturesLabel.Location = new Point(6, 50);
            licenseFeaturesLabel.Name = "label2";
            licenseFeaturesLabel.Size = new Size(88, 13);
            licenseFeaturesLabel.TabIndex = 3;
            licenseFeaturesLabel.Text = "License features:";
            // 
            // _useDebugLicenseCheckBox
            // 
            _useDebugLicenseCheckBox.AutoSize = true;
            _useDebugLicenseCheckBox.Location = new Point(12, 16);
            _useDebugLicenseCheckBox.Name = "_useDebugLicenseCheckBox";
            _useDebugLicenseCheckBox.Size = new Size(115, 17);
            _useDebugLicenseCheckBox.TabIndex = 0;
            _useDebugLicenseCheckBox.Text = "Use debug licence";
            _useDebugLicenseCheckBox.UseVisualStyleBackColor = true;
            // 
            // _manageZalrilioLicenseButton
            // 
            _manageZalrilioLicenseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _manageZalrilioLicenseButton.Location = new Point(203, 12);
            _manageZalrilioLicenseButton.Name = "_manageZalrilioLicenseButton";
            _manageZalrilioLicenseButton.Size = new Size(141, 23);
            _manageZalrilioLicenseButton.TabIndex = 1;
            _manageZalrilioLicenseButton.Text = "Manage Zalrilio license";
            _manageZalrilioLicenseButton.UseVisualStyleBackColor = true;
            _manageZalrilioLicenseButton.Click += OnManageZalrilioLicenseButtonClicked;
            // 
            // _debugLicenseGroupBox
            // 
            _debugLicenseGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _debugLicenseGroupBox.Controls.Add(licenseFeaturesLabel);
            _debugLicenseGroupBox.Controls.Add(_licenseFeaturesListBox);
            _debugLicenseGroupBox.Controls.Add(_licenseTypeDropDownList);
            _debugLicenseGroupBox.Controls.Add(licenseTypeLabel);
            _debugLicenseGroupBox.Location = new Point(12, 39);
            _debugLicenseGroupBox.Name = "_debugLicenseGroupBox";
            _debugLicenseGroupBox.Size = new Size(332, 246);
            _debugLicenseGroupBox.TabIndex = 12;
            _debugLicenseGroupBox.TabStop = false;
            _debugLicenseGroupBox.Text = "Debug License";
            // 
            // _licenseFeaturesListBox
            // 
            _licenseFeaturesListBox.FormattingEnabled = true;
            _licenseFeaturesListBox.Location = new Point(100, 50);
            _licenseFeaturesListBox.Name = "_licenseFeaturesListBox";
            _licenseFeaturesListBox.SelectionMode = SelectionMode.MultiExtended;
            _licenseFeaturesListBox.Size = new Size(221, 186);
            _licenseFeaturesListBox.TabIndex = 1;
            // 
            // _licenseTypeDropDownList
            // 
            _licenseTypeDropDownList.DropDownStyle = ComboBoxStyle.DropDownList;
            _licenseTypeDropDownList.FormattingEnabled = true;
            _licenseTypeDropDownList.Location = new Point(100, 23);
            _licenseTypeDropDownList.Name = "_licenseTypeDropDownList";
            _licenseTypeDropDownList.Size = new Size(221, 21);
            _licenseTypeDropDownList.TabIndex = 0;
            // 
            // _saveButton
            // 
            _saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _saveButton.Location = new Point(188, 294);
            _saveButton.Name = "_saveButton";
            _saveButton.Size = new Size(75, 23);
            _saveButton.TabIndex = 2;
            _saveButton.Text = "Save";
            _saveButton.UseVisualStyleBackColor = true;
            _saveButton.Click += OnSaveButtonClicked;
            // 
            // _cancelButton
            // 
            _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Location = new Point(269, 294);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(75, 23);
            _cancelButton.TabIndex = 3;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            _cancelButton.Click += OnCancelButtonClicked;
            // 
            // DebugLicenseWindow
            // 
            AcceptButton = _saveButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            ClientSize = new Size(356, 326);
            Controls.Add(_cancelButton);
            Controls.Add(_saveButton);
            Controls.Add(_debugLicenseGroupBox);
            Controls.Add(_manageZalrilioLicenseButton);
            Controls.Add(_useDebugLicenseCheckBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DebugLicenseWindow";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Manage Debug License";
            _debugLicenseGroupBox.ResumeLayout(false);
            _debugLicenseGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private sealed class Item<T> : IEquatable<Item<T>>, IComparable<Item<T>> where T : struct
        {
            private readonly string _text;

            public T Value { get; }

            public Item(T value)
            {
                Value = value;
                // A space goes before each capital letter and the leading space is trimmed, so
                // BulkFormatting becomes "Bulk Formatting".
                _text = Regex.Replace(value.ToString(), "[A-Z]", " $0").Trim();
            }

            public override string ToString() => _text;

            public override bool Equals(object obj) => Equals(obj as Item<T>);

            public bool Equals(Item<T> other) => Equals(this, other);

            private static bool Equals(Item<T> x, Item<T> y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (x == null || y == null)
                {
                    return false;
                }

                // Compares the enum values, so two Item instances holding the same value are
                // equal.
                return Equals(x.Value, y.Value);
            }

            /// <summary>
            /// Hashes only the value, to stay consistent with Equals.
            /// </summary>
            public override int GetHashCode() => Value.GetHashCode();

            /// <summary>
            /// Orders by display text; a null other sorts first, because string.Compare puts null
            /// before any string.
            /// </summary>
            public int CompareTo(Item<T> other) => string.Compare(_text, other?._text, StringComparison.Ordinal);
        }
    }
}
