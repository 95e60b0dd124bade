using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MemoQ.MTInterfaces;
using TortaliaServer;
using Xunit;

namespace DraviRio.Tests
{
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these initializers start a separate
        /// service and folder per test.
        /// </summary>
        private readonly TortaliaService service = TestService.Start();
        private readonly TestHost host = new TestHost();
        private readonly DraviRioDirector director = new DraviRioDirector();
        /// <summary>
        /// The Guid name keeps the folder unique, and Dispose deletes it with every file the test
        /// left in it.
        /// </summary>
        private readonly string logFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public DialogTests()
        {
            // Only the environment is set, because these tests never call Initialize.
            director.Environment = host;
        }

        public void Dispose()
        {
            service.Dispose();
            Directory.Delete(logFolder, true);
        }

        /// <summary>
        /// Opens the dialog through EditOptions as the host does, runs the steps once it is shown
        /// and returns what EditOptions returned. A failed step closes the dialog with Cancel.
        /// </summary>
        private PluginSettings EditOptions(PluginSettings settings, Action<Form> steps)
        {
            Exception failure = null;
            EventHandler idle = null;
            // Idle fires many times. The handler waits until the options form exists and is
            // visible, then unsubscribes itself before running the steps so that they run once.
            // The variable is declared before it is assigned so the lambda can remove itself.
            idle = (sender, e) =>
            {
                Form form = Application.OpenForms.OfType<TortaliaMTOptionsForm>().FirstOrDefault();
                if (form == null || !form.Visible)
                {
                    return;
                }
                Application.Idle -= idle;
                try
                {
                    steps(form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    // Setting DialogResult closes the dialog, so EditOptions returns and the
                    // caught failure is thrown again from the test.
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            Application.Idle += idle;
            PluginSettings result = director.EditOptions(null, settings);
            if (failure != null)
            {
                throw failure;
            }
            return result;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Passing true also searches nested controls, and Single throws when no control, or
            // more than one, has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        private void Connect(Form form)
        {
            // Filling in the URL and key and clicking Validate is what loads the group and engine
            // lists that the tests below check.
            Find<TextBox>(form, "tbBaseURL").Text = service.BaseAddress;
            Find<TextBox>(form, "tbAPIKey").Text = TestService.Key;
            Find<Button>(form, "btnValidate").PerformClick();
        }

        private static string[] Names(ComboBox comboBox)
        {
            // GetItemText gives the text the combo box displays for each item.
            return comboBox.Items.Cast<object>().Select(comboBox.GetItemText).ToArray();
        }

        [Fact]
        public void ConnectListsGroupsAndEnginesAndAGroupReListsItsEngines()
        {
            EditOptions(null, form =>
            {
                Connect(form);
                ComboBox groups = Find<ComboBox>(form, "cbGroups");
                ComboBox engines = Find<ComboBox>(form, "cbEngines");
                Assert.Equal(new[] { "All", "Marketing", "Technical" }, Names(groups));
                Assert.Equal(new[] { "General (en>de - id: 1)", "Legal (en>de - id: 3)", "Manuals (en>fr - id: 2)" }, Names(engines));
                Assert.True(Find<Button>(form, "btnOK").Enabled);

                // Index 2 is Technical, which leaves only its engine, Manuals.
                groups.SelectedIndex = 2;
                Assert.Equal(new[] { "Manuals (en>fr - id: 2)" }, Names(engines));

                // With the service stopped, choosing Marketing has to fail. The error shows in the
                // validation box, and OK is disabled.
                service.Dispose();
                groups.SelectedIndex = 1;
                Assert.StartsWith("Could not load engines:", Find<TextBox>(form, "tbAPIKeyValidation").Text);
                Assert.False(Find<Button>(form, "btnOK").Enabled);
                form.DialogResult = DialogResult.Cancel;
            });
            // Cancelling after a connection still reports no availability change.
            Assert.Equal(0, host.AvailabilityChanges);
        }

        [Fact]
        public void OkStoresTheDeployedEngineOrKeepsTheDialogOpen()
        {
            PluginSettings settings = EditOptions(null, form =>
            {
                Connect(form);
                Find<ComboBox>(form, "cbGroups").SelectedIndex = 1;
                ComboBox engines = Find<ComboBox>(form, "cbEngines");
                // Index 1 under Marketing is Legal, which has no deployed instance, so the dialog
                // leaves no engine selected.
                engines.SelectedIndex = 1;
                Assert.Equal(-1, engines.SelectedIndex);

                // Clicking OK with no engine keeps the dialog open with a prompt.
                Find<Button>(form, "btnOK").PerformClick();
                Assert.True(form.Visible);
                Assert.Equal("Choose an engine.", Find<TextBox>(form, "tbAPIKeyValidation").Text);

                // Index 0 is General, whose deployed instance 11 goes into the stored settings.
                engines.SelectedIndex = 0;
                Find<Button>(form, "btnOK").PerformClick();
            });

            // The returned settings are read back through TortaliaMTOptions, and storing them
            // raises exactly one availability change.
            TortaliaMTOptions options = new TortaliaMTOptions(settings);
            Assert.Equal(service.BaseAddress, options.GeneralSettings.BaseURL);
            Assert.Equal(TestService.Key, options.SecureSettings.APIKey);
            Assert.Equal("Marketing", options.GeneralSettings.group.name);
            Assert.Equal("5b0f7c2e-1d43-4c8e-9a61-0e2d3f4a5b61", options.GeneralSettings.engine.uuid);
            Assert.Equal(11, options.GeneralSettings.engineInstance.id);
            Assert.Equal(1, host.AvailabilityChanges);
        }

        [Fact]
        public void EmptyLoginIsRefusedAndHelpAsksTheHost()
        {
            EditOptions(null, form =>
            {
                // With null settings the dialog opens with this prompt and OK disabled. button1
                // asks the host for help with the page name checked below.
                Assert.Equal("Enter a Base URL and an API key.", Find<TextBox>(form, "tbAPIKeyValidation").Text);
                Assert.False(Find<Button>(form, "btnOK").Enabled);
                Find<Button>(form, "button1").PerformClick();
                form.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(new[] { "tortalia-mt-plugin-settings.html" }, host.HelpTopics);
        }

        [Fact]
        public void LoggingFollowsTheCheckboxAndMovesALargeFileAside()
        {
            string logFile = Path.Combine(logFolder, "Tortalia_CloudTextTranslation_Plugin_Log.txt");
            // The log file is made 100001 characters long before the dialog opens.
            File.WriteAllText(logFile, new string('x', 100001));
            EditOptions(null, form =>
            {
                CheckBox logEnabled = Find<CheckBox>(form, "chLogEnabled");
                Find<TextBox>(form, "tbLogPath").Text = logFolder;
                // By this point the oversized file is no longer under the log name, and with the
                // box unchecked AddLog creates no new file there.
                logEnabled.Checked = false;
                Log.AddLog("not written");
                Assert.False(File.Exists(logFile));

                logEnabled.Checked = true;
                Log.AddLog("written");
                form.DialogResult = DialogResult.Cancel;
            });
            // The new log ends with the last entry, and the folder holds two files: the moved
            // large file and the new log.
            Assert.EndsWith("written", File.ReadAllText(logFile).Trim());
            Assert.Equal(2, Directory.GetFiles(logFolder).Length);
        }
    }
}
