/*
 * Runs the whole agent against files written into a private work folder and checks what it leaves
 * behind: files, Internet Explorer's registry values, and the capture and activity logs. The tests
 * share fixed file names and registry keys and change the current directory, so parallel runs are
 * turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebEcs.Tests
{
	/// <summary>
	/// Each test works in a new folder of its own, where the agent's fixed paths are literal file names.
	/// </summary>
	public abstract class WorkFolder : IDisposable
	{
		/// <summary>
		/// A GUID in the name gives each test an empty folder, so no file from an earlier run can
		/// satisfy an assertion.
		/// </summary>
		protected readonly string sFolder = Path.Combine(Path.GetTempPath(), "MedicaidOhTest" + Guid.NewGuid().ToString("N"));
		private readonly string sPreviousFolder = Directory.GetCurrentDirectory();

		protected WorkFolder()
		{
			Directory.CreateDirectory(sFolder);
			Directory.SetCurrentDirectory(sFolder);
		}

		public void Dispose()
		{
			// Going back first means the folder is no longer the current directory when it is
			// deleted with its contents.
			Directory.SetCurrentDirectory(sPreviousFolder);
			Directory.Delete(sFolder, true);
		}
	}

	public class MedicaidOhMainTests : WorkFolder
	{
		private const string STARTUP_FILE = @"c:\norrimex\ecs\EcsInfo.ccs";
		private const string CAPTURE_FILE = @"c:\norrimex\ecs\EcsCapture.xml";
		private const string INTERNET_EXPLORER = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer";
		private const string DOMAINS = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\";

		/// <summary>
		/// Runs the agent as Main does, closing its viewer once the window shows.
		/// </summary>
		private static MedicaidOhMain RunAgent()
		{
			// Idle fires once the message loop has nothing to do, by which time the viewer is
			// open. Closing it ends Application.Run so the agent's run returns. The count check
			// skips idle events that come with no form open.
			EventHandler closeViewer = (sender, e) => { if (Application.OpenForms.Count > 0) Application.OpenForms[0].Close(); };
			Application.Idle += closeViewer;
			// The handler is removed even when the agent throws, so it can't close a later test's
			// window.
			try { return new MedicaidOhMain(); }
			finally { Application.Idle -= closeViewer; }
		}

		[Theory]
		[InlineData("4", new[] { ".835" })]
		[InlineData("1", new[] { ".999", ".824", ".277" })]
		public void StartupFileRunsTheAgentFromStartToFinish(string sTransmitMode, string[] asDownloadTypes)
		{
			string sUpload = Path.Combine(sFolder, "Up"), sDownload = Path.Combine(sFolder, "Down");
			// A new domain for each run keeps ZoneMap keys written by earlier runs from passing
			// the trusted-site checks.
			string sDomain = Guid.NewGuid().ToString("N") + ".test";
			File.WriteAllText(STARTUP_FILE, "<EcsInfo><TransmitMode>" + sTransmitMode + "</TransmitMode></EcsInfo>");
			File.WriteAllText(@"c:\norrimex\ecs\MedicaidOh\MedicaidOhScript.ccs", "<?xml version=\"1.0\"?>\n<MedicaidOhScript>"
				+ "<UploadDirectory>" + sUpload + "</UploadDirectory><DownloadDirectory>" + sDownload + "</DownloadDirectory>"
				+ "<Domain>" + sDomain + "</Domain><ProductionHost>portal</ProductionHost><ProductionUrl>https://portal." + sDomain + "/</ProductionUrl>"
				+ "</MedicaidOhScript>");
			// Set to 1 beforehand, so the later check for 0 proves the agent wrote it.
			Registry.SetValue(INTERNET_EXPLORER + @"\New Windows", "PopupMgr", 1, RegistryValueKind.DWord);

			MedicaidOhMain agent = RunAgent();

			// Mode 4 expects only .835, and mode 1 expects .999, .824 and .277 in that order.
			Assert.Equal(asDownloadTypes, agent.alDownloadTypeList.ToArray());
			Assert.False(File.Exists(STARTUP_FILE));
			Assert.True(Directory.Exists(sUpload));
			Assert.True(Directory.Exists(sDownload));
			Assert.Equal(sDownload, Registry.GetValue(INTERNET_EXPLORER, "Download Directory", null));
			Assert.Equal(2, Registry.GetValue(DOMAINS + sDomain + @"\portal", "https", null));
			Assert.Equal(2, Registry.GetValue(DOMAINS + sDomain + @"\odm-cert.bes.svcs", "https", null));
			Assert.Equal(0, Registry.GetValue(INTERNET_EXPLORER + @"\New Windows", "PopupMgr", null));
			string[] asEntries = XDocument.Load(CAPTURE_FILE).Root.Elements("Entry").Select(e => e.Value).ToArray();
			Assert.Equal("Medicaid OH Web ECS Started", asEntries.First());
			Assert.Contains("Navigating to https://portal." + sDomain + "/", asEntries);
			Assert.Equal("Medicaid OH Web ECS Finished", asEntries.Last());
			Assert.EndsWith("Medicaid OH Web ECS Finished", File.ReadAllText(@"c:\norrimex\ecs\EcsActivity.txt").Trim());
		}

		[Fact]
		public void WithoutStartupFileTheAgentEndsBeforeItsSetup()
		{
			MedicaidOhMain agent = RunAgent();
			// Closes the writer the agent left open, so the capture file is complete and released
			// before it is read.
			agent.XmlCaptureWriter.Close();

			string sCapture = File.ReadAllText(CAPTURE_FILE);
			Assert.Contains("Agent startup script not found", sCapture);
			Assert.DoesNotContain("Initializing Web Script", sCapture);
			Assert.Null(agent.webScript);
		}
	}
}
