/*
 * xUnit tests that drive Form1 as a user would: set controls found by Name, press Send, then check
 * the result box and what a local TestServer received. Parallel runs are off because the tests
 * open real windows and one reads the static AzureAuth.Notifications. The start test instead runs
 * Program's entry point in a separate AppDomain through StartRunner.
 */
using System.Reflection;
using System.Text;
using BrineMex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TestAuthentication3.Tests;

/// <summary>
/// Each job through Form1 as Program joins it: the controls are set by Name and btnSend is pressed.
/// </summary>
public class FormJobTests
{
    /// <summary>
    /// Show raises Load, which fills the certificate list and result box, and makes the button
    /// visible, which Button.PerformClick needs before it raises Click.
    /// </summary>
    private static Form1 newForm()
    {
        var form = new Form1(new AppLandscape(new WinFormsPlatformService()));
        form.Show();
        return form;
    }

    /// <summary>
    /// Find also searches nested controls; a missing name makes [0] throw and a wrong T makes the
    /// cast throw.
    /// </summary>
    private static T control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

    /// <summary>
    /// PerformClick runs btnSend_Click synchronously, so the result box already holds the formatted
    /// response when it is read.
    /// </summary>
    private static string send(Form form)
    {
        control<Button>(form, "btnSend").PerformClick();
        return control<TextBox>(form, "txtResult").Text;
    }

    /// <summary>
    /// Runs Program's entry point in an AppDomain of its own, so its one-time Windows Forms setup
    /// comes before any window; an Idle handler reads the result box and closes the form.
    /// </summary>
    public class StartRunner : MarshalByRefObject
    {
        public string[] Run()
        {
            Assembly program = typeof(Form1).Assembly;
            string shown = null;
            EventHandler idle = null;
            // Idle can fire before the window exists, and then the handler waits for a later Idle;
            // once it finds a form it unhooks itself, so it runs only once.
            idle = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (form == null)
                    return;
                Application.Idle -= idle;
                shown = form.GetType().Name + ": " + control<TextBox>(form, "txtResult").Text;
                form.Close();
            };
            Application.Idle += idle;
            // Invoke blocks until the entry point returns, so the Idle handler, run by the message
            // loop, reads the result box and closes the window; DpiVal is then read from this
            // domain's Program.
            program.EntryPoint.Invoke(null, null);
            string dpiVal = (string)program.GetType("TestAuthentication3.Program").GetField("DpiVal").GetValue(null);
            return new[] { shown, dpiVal };
        }
    }

    [Fact]
    public void Start_OpensForm1ShowingDpiVal()
    {
        // The new domain gets this domain's base directory and config file, so it loads the same
        // assemblies and settings.
        var setup = new AppDomainSetup
        {
            ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
            ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
        };
        AppDomain domain = AppDomain.CreateDomain("start", null, setup);
        try
        {
            // StartRunner derives from MarshalByRefObject, so this returns a proxy and Run
            // executes inside the new domain.
            var runner = (StartRunner)domain.CreateInstanceAndUnwrap(typeof(StartRunner).Assembly.FullName, typeof(StartRunner).FullName);
            string[] result = runner.Run();
            // SystemAware is value 1 of HighDpiMode, the DpiMode default; False and DpiUnaware are
            // what the compatibility SetHighDpiMode and HighDpiMode return.
            Assert.Equal("SetHighDpiMode(SystemAware) returned False. Current HighDpiMode: DpiUnaware.", result[1]);
            Assert.Equal("Form1: " + result[1], result[0]);
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    [Fact]
    public void PropfindWithBasic_SendsDepthBodyAndHeader()
    {
        string depth = null, body = null, authorization = null;
        using var server = new TestServer(c =>
        {
            depth = c.Request.Headers["Depth"];
            authorization = c.Request.Headers["Authorization"];
            body = TestServer.ReadBody(c.Request);
            TestServer.Reply(c.Response, 207, Encoding.UTF8.GetBytes("<d:multistatus xmlns:d='DAV:'/>"));
        });
        using Form1 form = newForm();
        control<TextBox>(form, "txtUrl").Text = server.Url;
        // The assertion below expects Basic sign-in to send the Base64 of corp\alice:secret, built
        // from the domain, user and password.
        control<ComboBox>(form, "cmbAuthType").SelectedItem = AuthCode.Basic;
        control<TextBox>(form, "txtDomain").Text = "corp";
        control<TextBox>(form, "txtUserId").Text = "alice";
        control<TextBox>(form, "txtPassword").Text = "secret";
        // The body box stays empty, so the click takes Propfind's no-body overload; the server
        // should see Depth 1 and a body asking for displayname.
        control<ComboBox>(form, "cmbMethod").Text = "PROPFIND";

        string result = send(form);

        Assert.Equal("1", depth);
        Assert.Contains("<d:displayname/>", body);
        Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("corp\\alice:secret")), authorization);
        Assert.Contains("Status: True", result);
        Assert.Contains("StatusCode: MultiStatus", result);
        Assert.Contains("<d:multistatus", result);
    }

    [Fact]
    public void GetRefused_ShowsStatusFalseAndError()
    {
        // Defaults apply here: GET, Windows integrated sign-in and an empty body; a 403 shows as
        // Forbidden with Status False.
        using var server = new TestServer(c => TestServer.Reply(c.Response, 403, Encoding.UTF8.GetBytes("no")));
        using Form1 form = newForm();
        control<TextBox>(form, "txtUrl").Text = server.Url;

        string result = send(form);

        Assert.Contains("Status: False", result);
        Assert.Contains("StatusCode: Forbidden", result);
        Assert.Contains("Error: Request failed.", result);
    }

    [Fact]
    public void Download_WritesTheAnswerToTheFile()
    {
        byte[] content = Encoding.UTF8.GetBytes("file content");
        using var server = new TestServer(c => TestServer.Reply(c.Response, 200, content));
        string path = Path.GetTempFileName();
        using Form1 form = newForm();
        control<TextBox>(form, "txtUrl").Text = server.Url + "file.txt";
        control<CheckBox>(form, "chkIsFile").Checked = true;
        // Checking rbDownload clears the default rbUpload; chkUseApi stays off, so plain
        // DownloadFile runs and overwrites the empty temp file.
        control<RadioButton>(form, "rbDownload").Checked = true;
        control<TextBox>(form, "txtFilePath").Text = path;

        string result = send(form);

        Assert.Contains("Status: True", result);
        Assert.Equal(content, File.ReadAllBytes(path));
        File.Delete(path);
    }

    [Fact]
    public void UploadThroughApi_PostsFileAndParam()
    {
        string body = null;
        using var server = new TestServer(c =>
        {
            body = TestServer.ReadBody(c.Request);
            TestServer.Reply(c.Response, 200, Encoding.UTF8.GetBytes("stored"));
        });
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "upload content");
        using Form1 form = newForm();
        control<TextBox>(form, "txtUrl").Text = server.Url;
        control<CheckBox>(form, "chkIsFile").Checked = true;
        // chkUseQueryWithPostFile is checked by default, so "query=1" goes along as the Param part
        // next to the file part.
        control<CheckBox>(form, "chkUseApi").Checked = true;
        control<TextBox>(form, "txtBody").Text = "query=1";
        control<TextBox>(form, "txtFilePath").Text = path;

        string result;
        // The test keeps its own read handle open across the send, so the assertions also require
        // the upload to work while the file is open for reading.
        using (File.OpenRead(path))
            result = send(form);
        File.Delete(path);

        Assert.Contains("name=file", body);
        Assert.Contains("upload content", body);
        Assert.Contains("name=Param", body);
        Assert.Contains("query=1", body);
        Assert.Contains("Status: True", result);
        Assert.Contains("Response: stored", result);
    }

    [Fact]
    public void AzureOpenConnect_WithoutToken_ShowsMsalNotificationAndRefuses()
    {
        bool reached = false;
        using var server = new TestServer(c => reached = true);
        using Form1 form = newForm();
        control<TextBox>(form, "txtUrl").Text = server.Url;
        // The token fetch is expected to fail: its notifications must open the result, Util must
        // refuse to send without a token, and the server must not be reached.
        control<ComboBox>(form, "cmbAuthType").SelectedItem = AuthCode.AzureOpenConnect;
        control<TextBox>(form, "txtClientId").Text = "00000000-0000-0000-0000-000000000001";
        control<TextBox>(form, "txtTenantId").Text = "common";
        control<TextBox>(form, "txtScopes").Text = "user.read";

        string result = send(form);

        Assert.NotEqual("", ValsaNix.AzureAuth.Notifications);
        Assert.StartsWith(ValsaNix.AzureAuth.Notifications, result);
        Assert.Contains("Error: Oauth2 token not present.", result);
        Assert.False(reached);
    }
}
