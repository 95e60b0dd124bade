/*
 * A Windows Forms dialog that edits a TortaliaMTOptions object: base URL, API key, logging, and
 * the chosen engine group and engine. On load it copies Options into the controls and calls
 * UpdateFormValues. That method asks TortaliaMTServiceHelper for groups, then UpdateEngines asks
 * for engines; each list is bound to a combo box as a key/value dictionary. Selection handlers are
 * unhooked while a combo box is rebound, so rebinding does not re-enter them. Options must be set
 * before the form loads, and when closing with OK the form writes straight into it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EvraDor;
using MemoQ.MTInterfaces;

namespace DraviRio
{
    /// <summary>
    /// Summary description for TortaliaMTOptionsForm.
    /// </summary>
    public class TortaliaMTOptionsForm : Form
    {
        /// <summary>
        /// Used only by the Help button, which shows help when the host also implements
        /// IEnvironment2.
        /// </summary>
        private IEnvironment environment;

        /// <summary>
        /// Must be assigned before the form is shown: OnLoad reads it without a null check, and
        /// FormClosing and the logging checkbox write into this same object.
        /// </summary>
        public TortaliaMTOptions Options { get; set; }

        /// <summary>
        /// Rebuilt by each UpdateFormValues call, with a synthetic "All" entry (id -1) first;
        /// FormClosing and cbGroups_SelectedValueChanged map the combo box's int key back to an
        /// entry here.
        /// </summary>
        private List<EngineGroup> groups = new List<EngineGroup>();
        /// <summary>
        /// Maps each engine to its instances; it is replaced on every UpdateEngines call. An engine
        /// with an empty list is drawn gray and cannot stay selected.
        /// </summary>
        private Dictionary<Engine, List<EngineInstance>> engines;

        private delegate void LoginDelegate(string userName, string apiKey);

        public TortaliaMTOptionsForm(IEnvironment environment)
        {
            // Must run before LocalizeContent, which sets text on the controls created here.
            InitializeComponent();

            this.environment = environment;

            LocalizeContent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Log.InitializeLog(Options);

            // Unhooked so that loading the saved Checked value does not run the handler, which
            // would write Options back and initialize the log a second time; it is re-hooked once
            // loading is done.
            chLogEnabled.CheckedChanged -= chLogEnabled_CheckedChanged;

            // Setting these texts fires the TextChanged handlers, which disable OK;
            // UpdateFormValues below enables it again only if the service calls succeed.
            tbBaseURL.Text = Options.GeneralSettings.BaseURL;
            tbAPIKey.Text = Options.SecureSettings.APIKey;
            tbLogPath.Text = Options.GeneralSettings.logPath;
            chLogEnabled.Checked = Options.GeneralSettings.logEnabled;
            tbLogPath.Enabled = chLogEnabled.Checked;

            UpdateFormValues();

            chLogEnabled.CheckedChanged += chLogEnabled_CheckedChanged;

        }

        /// <summary>
        /// The group and log-path labels are not set here and keep their designer text.
        /// </summary>
        private void LocalizeContent()
        {
            this.Text = LocalizationHelper.Instance.GetResourceString("OptionsFormCaption");
            lblBaseURL.Text = LocalizationHelper.Instance.GetResourceString("BaseURLLabelText");
            lblAPIKey.Text = LocalizationHelper.Instance.GetResourceString("APIKeyLabelText");
            btnOK.Text = LocalizationHelper.Instance.GetResourceString("OkButtonText");
            btnCancel.Text = LocalizationHelper.Instance.GetResourceString("CancelButtonText");
            chLogEnabled.Text = LocalizationHelper.Instance.GetResourceString("chLogEnabledText");
            lblEngineID.Text = LocalizationHelper.Instance.GetResourceString("EngineIDLabelText");
        }

        /// <summary>
        /// Acts only on OK. URL, key and log settings are written into Options before the group and
        /// engine checks, so they stay changed even when e.Cancel keeps the dialog open. The engine
        /// needs a non-null selection, a uuid found in engines and at least one instance. For
        /// example, an engine whose instance list is empty cancels the close with the red
        /// not-deployed message.
        /// </summary>
        private void TortaliaMTOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                Options.GeneralSettings.BaseURL = tbBaseURL.Text;
                Options.SecureSettings.APIKey = tbAPIKey.Text;
                Options.GeneralSettings.logEnabled = chLogEnabled.Checked;
                Options.GeneralSettings.logPath = tbLogPath.Text;

                if (cbGroups.SelectedValue != null)
                {
                    // SelectedValue is the boxed int key from the groups dictionary, so it is
                    // converted before it is compared with the group ids.
                    var group = groups.Where(x => x.id.Equals(Convert.ToInt32(cbGroups.SelectedValue))).ToList();
                    if (group.Count > 0)
                    {
                        Options.GeneralSettings.group = group.First();
                    }
                    else
                    {
                        e.Cancel = true;
                        tbAPIKeyValidation.Text = "Choose a group.";
                        tbAPIKeyValidation.ForeColor = ColorTranslator.FromHtml("#000000");
                    }
                }

                if (cbEngines.SelectedValue != null)
                {
                    var engine = engines.Where(x => x.Key.uuid == cbEngines.SelectedValue.ToString()).Select(x => x.Key).ToList();
                    if (engine.Count > 0)
                    {
                        Options.GeneralSettings.engine = engine.First();
                        // Only the first instance of the chosen engine is stored.
                        var instances = engines[Options.GeneralSettings.engine];
                        if (instances.Count > 0)
                        {
                            Options.GeneralSettings.engineInstance = instances.First();
                        }
                        else
                        {
                            e.Cancel = true;
                            tbAPIKeyValidation.Text = "The selected engine is currently not deployed for the Tortalia Text translation service. Please deploy the engine in your Tortalia system.";
                            tbAPIKeyValidation.ForeColor = ColorTranslator.FromHtml("#ED2727");
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                        tbAPIKeyValidation.Text = "Choose an engine.";
                        tbAPIKeyValidation.ForeColor = ColorTranslator.FromHtml("#000000");
                    }
                } else
                {
                    e.Cancel = true;
                    tbAPIKeyValidation.Text = "Choose an engine.";
                    tbAPIKeyValidation.ForeColor = ColorTranslator.FromHtml("#000000");
                }
            }
        }

        /// <summary>
        /// Applies logging changes to Options and re-initializes the log at once, so a toggle takes
        /// effect even if the dialog is later cancelled.
        /// </summary>
        private void chLogEnabled_CheckedChanged(object sender, EventArgs e)
        {
            Options.GeneralSettings.logEnabled = chLogEnabled.Checked;
            Options.GeneralSettings.logPath = tbLogPath.Text;
            tbLogPath.Enabled = Options.GeneralSettings.logEnabled;
            Log.InitializeLog(Options);
        }

        /// <summary>
        /// Any edit disables OK until a successful Connect. Connect is enabled once both fields
        /// have text; UpdateFormValues disables it when either field is empty.
        /// </summary>
        private void tbAPIKey_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            if (!string.IsNullOrEmpty(tbAPIKey.Text) && !string.IsNullOrEmpty(tbBaseURL.Text))
            {
                btnValidate.Enabled = true;
            }
        }

        private void tbBaseURL_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            if (!string.IsNullOrEmpty(tbAPIKey.Text) && !string.IsNullOrEmpty(tbBaseURL.Text))
            {
                btnValidate.Enabled = true;
            }
        }


        private void btnValidate_Click(object sender, EventArgs e)
        {
            UpdateFormValues();
        }

        /// <summary>
        /// Shared by OnLoad and the Connect button. It rebuilds the groups, restores the saved
        /// group and loads its engines. Any exception from the service calls or the binding lands
        /// in the catch, which disables OK and shows both a red status text and a message box.
        /// </summary>
        private void UpdateFormValues()
        {
            try
            {
                if (string.IsNullOrEmpty(tbAPIKey.Text) || string.IsNullOrEmpty(tbBaseURL.Text))
                {
                    tbAPIKeyValidation.Text = "Enter a Base URL and an API key.";
                    tbAPIKeyValidation.ForeColor = ColorTranslator.FromHtml("#ED2727");
                    btnOK.Enabled = false;
                    btnValidate.Enabled = false;
                    return;
                }

                cbGroups.SelectedValueChanged -= cbGroups_SelectedValueChanged;
                groups = new List<EngineGroup>();

                // Add "All" option first
                groups.Add(new EngineGroup() { id = -1, name = "All" });

                // Add other groups
                var serviceGroups = TortaliaMTServiceHelper.GetGroups(tbAPIKey.Text, tbBaseURL.Text);
                // With no groups from the service, only "All" is bound and the box is disabled,
                // but engines are still loaded for id -1.
                if (serviceGroups.Count > 0)
                {
                    groups.AddRange(serviceGroups);
                    cbGroups.Enabled = true;
                }
                else
                {
                    cbGroups.Enabled = false;
                }

                cbGroups.DisplayMember = "Value";
                cbGroups.ValueMember = "Key";
                // ToDictionary throws on a duplicate id, and the catch below handles that like a
                // failed validation.
                cbGroups.DataSource = new BindingSource(groups.ToDictionary(x => x.id, x => x.name), null);

                // Select current group or "All" if none selected
                var groupID = -1; // Default to "All"
                // The saved group is kept only if its id is in the fresh list; otherwise selection
                // falls back to "All".
                if (Options.GeneralSettings.group != null)
                {
                    if (groups.Select(x => x.id).Contains(Options.GeneralSettings.group.id))
                    {
                        groupID = Options.GeneralSettings.group.id;
                    }
                }
                // Set while the handler is unhooked, so engines are loaded once by the explicit
                // call below rather than through the event.
                cbGroups.SelectedValue = groupID;

                cbGroups.SelectedValueChanged += cbGroups_SelectedValueChanged;

                // Always update engines after group changes (even for "All")
                UpdateEngines(groupID);

                btnOK.Enabled = true;
                tbAPIKeyValidation.Text = "API key is validated. Choose an engine.";
                tbAPIKeyValidation.ForeColor = ColorTranslator.FromHtml("#06995A");
            }
            catch (Exception ex)
            {
                tbAPIKeyValidation.Text = "Could not validate API key.";
                tbAPIKeyValidation.ForeColor = ColorTranslator.FromHtml("#ED2727");
                MessageBox.Show("Could not validate API key: " + ex.Message,
                             "API key error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// Fetches engines for groupID, where -1 means "All", and binds them keyed by uuid. For
        /// example, name "Gen", languages en and de, id 7 shows as "Gen (en&gt;de - id: 7)".
        /// Exceptions propagate to the caller's catch.
        /// </summary>
        private void UpdateEngines(int groupID)
        {
            cbEngines.SelectedValueChanged -= cbEngines_SelectedValueChanged;
            
            engines = TortaliaMTServiceHelper.GetEngines(tbAPIKey.Text, tbBaseURL.Text, groupID);
            
            cbEngines.DisplayMember = "Value";
            cbEngines.ValueMember = "Key";
            // ToDictionary throws if the service returns two engines with the same uuid.
            cbEngines.DataSource = new BindingSource(engines.Keys.ToDictionary(x => x.uuid, x => x.name + " (" + x.source_language + ">" + x.target_language + " - id: " + x.id + ")"), null);

            // Re-hooked before the selection is set, so the chosen engine passes through
            // cbEngines_SelectedValueChanged and is cleared if it has no instances.
            cbEngines.SelectedValueChanged += cbEngines_SelectedValueChanged;

            if (Options.GeneralSettings.engine != null)
            {
                cbEngines.SelectedValue = Options.GeneralSettings.engine.uuid;
            }
            else if (cbEngines.Items.Count > 0)
            {
                cbEngines.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Grays out engines whose instance list is empty, matching the rule that
        /// cbEngines_SelectedValueChanged enforces on selection.
        /// </summary>
        private void cbEngines_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index == -1)
                return;

            string text = ((KeyValuePair<string, string>)cbEngines.Items[e.Index]).Value;
            var uuid = ((KeyValuePair<string, string>)cbEngines.Items[e.Index]).Key;

            Brush brush;
            // The items come from the keys of engines, so each uuid matches at least one entry and
            // Max has input.
            if (engines.Where(x => x.Key.uuid == uuid).Select(x => x.Value.Count).Max() == 0)
            {
                brush = Brushes.Gray;
            }
            else
            {
                brush = Brushes.Black;
            }

            e.Graphics.DrawString(text,
                ((Control)sender).Font,
                brush,
                e.Bounds.X, e.Bounds.Y);
        }

        /// <summary>
        /// Owner-drawn only to render the dictionary value; all groups are drawn black.
        /// </summary>
        private void cbGroups_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index == -1)
                return;

            string text = ((KeyValuePair<int, string>)cbGroups.Items[e.Index]).Value;

            e.Graphics.DrawString(text,
                ((Control)sender).Font,
                Brushes.Black,
                e.Bounds.X, e.Bounds.Y);
        }

        /// <summary>
        /// Clears the selection when the chosen uuid matches no single engine or that engine has no
        /// instances. The handler is unhooked around setting index -1 so that the reset does not
        /// re-enter it.
        /// </summary>
        private void cbEngines_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cbEngines.SelectedValue != null)
            {
                var engine = engines.Where(x => x.Key.uuid == cbEngines.SelectedValue.ToString()).ToList();
                
                cbEngines.SelectedValueChanged -= cbEngines_SelectedValueChanged;
                if (engine.Count == 1)
                {
                    if (engine[0].Value.Count == 0)
                    {
                        cbEngines.SelectedIndex = -1;
                    }
                } else
                {
                    cbEngines.SelectedIndex = -1;
                }
                cbEngines.SelectedValueChanged += cbEngines_SelectedValueChanged;
            }
        }

        /// <summary>
        /// Reloads the engine list for the newly chosen group. Failures are reported inline,
        /// without a message box, and OK is disabled.
        /// </summary>
        private void cbGroups_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cbGroups.SelectedValue != null)
            {
                // First throws if the id is not in groups; this call sits outside the try below.
                var group = groups.Where(x => x.id.Equals(Convert.ToInt32(cbGroups.SelectedValue))).First();
                try
                {
                    UpdateEngines(group.id);
                }
                catch (Exception ex)
                {
                    tbAPIKeyValidation.Text = "Could not load engines: " + ex.Message;
                    tbAPIKeyValidation.ForeColor = ColorTranslator.FromHtml("#ED2727");
                    btnOK.Enabled = false;
                }
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Help is shown only when the host implements IEnvironment2; otherwise the click does
            // nothing.
            if(this.environment is IEnvironment2)
            {
                IEnvironment2 environment = (IEnvironment2)this.environment;
                environment.ShowHelp("tortalia-mt-plugin-settings.html");
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbBaseURL = new System.Windows.Forms.TextBox();
            this.lblBaseURL = new System.Windows.Forms.Label();
            this.chLogEnabled = new System.Windows.Forms.CheckBox();
            this.lblAPIKey = new System.Windows.Forms.Label();
            this.tbAPIKey = new System.Windows.Forms.TextBox();
            this.tbAPIKeyValidation = new System.Windows.Forms.TextBox();
            this.btnValidate = new System.Windows.Forms.Button();
            this.lblEngineID = new System.Windows.Forms.Label();
            this.cbEngines = new System.Windows.Forms.ComboBox();
            this.cbGroups = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbLogPath = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(253, 399);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(334, 399);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tbBaseURL
            // 
            this.tbBaseURL.Location = new System.Drawing.Point(118, 22);
            this.tbBaseURL.Name = "tbBaseURL";
            this.tbBaseURL.Size = new System.Drawing.Size(345, 20);
            this.tbBaseURL.TabIndex = 1;
            this.tbBaseURL.TextChanged += new System.EventHandler(this.tbBaseURL_TextChanged);
            // 
            // lblBaseURL
            // 
            this.lblBaseURL.Location = new System.Drawing.Point(17, 25);
            this.lblBaseURL.Name = "lblBaseURL";
            this.lblBaseURL.Size = new System.Drawing.Size(95, 16);
            this.lblBaseURL.TabIndex = 11;
            this.lblBaseURL.Text = "Base URL";
            // 
            // chLogEnabled
            // 
            this.chLogEnabled.AutoSize = true;
            this.chLogEnabled.Location = new System.Drawing.Point(20, 25);
            this.chLogEnabled.Name = "chLogEnabled";
            this.chLogEnabled.Size = new System.Drawing.Size(143, 17);
            this.chLogEnabled.TabIndex = 6;
            this.chLogEnabled.Text = "Logging to file is enabled";
            this.chLogEnabled.UseVisualStyleBackColor = true;
            this.chLogEnabled.CheckedChanged += new System.EventHandler(this.chLogEnabled_CheckedChanged);
            // 
            // lblAPIKey
            // 
            this.lblAPIKey.Location = new System.Drawing.Point(17, 60);
            this.lblAPIKey.Name = "lblAPIKey";
            this.lblAPIKey.Size = new System.Drawing.Size(95, 16);
            this.lblAPIKey.TabIndex = 19;
            this.lblAPIKey.Text = "API key";
            // 
            // tbAPIKey
            // 
            this.tbAPIKey.Location = new System.Drawing.Point(118, 57);
            this.tbAPIKey.Name = "tbAPIKey";
            this.tbAPIKey.PasswordChar = '*';
            this.tbAPIKey.Size = new System.Drawing.Size(345, 20);
            this.tbAPIKey.TabIndex = 2;
            this.tbAPIKey.TextChanged += new System.EventHandler(this.tbAPIKey_TextChanged);
            // 
            // tbAPIKeyValidation
            // 
            this.tbAPIKeyValidation.BackColor = System.Drawing.SystemColors.Control;
            this.tbAPIKeyValidation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbAPIKeyValidation.ImeMode = System.Windows.Forms.ImeMode.On;
            this.tbAPIKeyValidation.Location = new System.Drawing.Point(228, 97);
            this.tbAPIKeyValidation.Name = "tbAPIKeyValidation";
            this.tbAPIKeyValidation.ReadOnly = true;
            this.tbAPIKeyValidation.Size = new System.Drawing.Size(235, 13);
            this.tbAPIKeyValidation.TabIndex = 21;
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(118, 92);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(104, 23);
            this.btnValidate.TabIndex = 3;
            this.btnValidate.Text = "Connect";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // lblEngineID
            // 
            this.lblEngineID.Location = new System.Drawing.Point(17, 60);
            this.lblEngineID.Name = "lblEngineID";
            this.lblEngineID.Size = new System.Drawing.Size(95, 16);
            this.lblEngineID.TabIndex = 23;
            this.lblEngineID.Text = "Engine";
            // 
            // cbEngines
            // 
            this.cbEngines.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbEngines.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbEngines.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbEngines.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEngines.FormattingEnabled = true;
            this.cbEngines.Location = new System.Drawing.Point(118, 57);
            this.cbEngines.Name = "cbEngines";
            this.cbEngines.Size = new System.Drawing.Size(345, 21);
            this.cbEngines.TabIndex = 5;
            this.cbEngines.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbEngines_DrawItem);
            this.cbEngines.SelectedValueChanged += new System.EventHandler(this.cbEngines_SelectedValueChanged);
            // 
            // cbGroups
            // 
            this.cbGroups.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbGroups.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbGroups.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGroups.FormattingEnabled = true;
            this.cbGroups.Location = new System.Drawing.Point(118, 22);
            this.cbGroups.Name = "cbGroups";
            this.cbGroups.Size = new System.Drawing.Size(345, 21);
            this.cbGroups.TabIndex = 4;
            this.cbGroups.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbGroups_DrawItem);
            this.cbGroups.SelectedValueChanged += new System.EventHandler(this.cbGroups_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(17, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 16);
            this.label1.TabIndex = 25;
            this.label1.Text = "Group";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(17, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 16);
            this.label3.TabIndex = 27;
            this.label3.Text = "Path for log files";
            // 
            // tbLogPath
            // 
            this.tbLogPath.Location = new System.Drawing.Point(20, 79);
            this.tbLogPath.Name = "tbLogPath";
            this.tbLogPath.Size = new System.Drawing.Size(443, 20);
            this.tbLogPath.TabIndex = 7;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(415, 399);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "&Help";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblBaseURL);
            this.groupBox1.Controls.Add(this.tbBaseURL);
            this.groupBox1.Controls.Add(this.lblAPIKey);
            this.groupBox1.Controls.Add(this.tbAPIKey);
            this.groupBox1.Controls.Add(this.tbAPIKeyValidation);
            this.groupBox1.Controls.Add(this.btnValidate);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(478, 130);
            this.groupBox1.TabIndex = 28;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Login";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbGroups);
            this.groupBox2.Controls.Add(this.lblEngineID);
            this.groupBox2.Controls.Add(this.cbEngines);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(12, 157);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(478, 93);
            this.groupBox2.TabIndex = 29;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Engines";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbLogPath);
            this.groupBox3.Controls.Add(this.chLogEnabled);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(12, 265);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(478, 114);
            this.groupBox3.TabIndex = 29;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Logging";
            // 
            // TortaliaMTOptionsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(502, 434);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TortaliaMTOptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Tortalia Cloud text translation settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TortaliaMTOptionsForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox tbBaseURL;
        private System.Windows.Forms.Label lblBaseURL;
        private System.Windows.Forms.CheckBox chLogEnabled;
        private System.Windows.Forms.Label lblAPIKey;
        private System.Windows.Forms.TextBox tbAPIKey;
        private System.Windows.Forms.TextBox tbAPIKeyValidation;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.Label lblEngineID;
        private System.Windows.Forms.ComboBox cbEngines;
        private System.Windows.Forms.ComboBox cbGroups;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbLogPath;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}
