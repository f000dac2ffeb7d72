using System;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Win32;

namespace WebEcsLibrary
{
	/// <summary>
	/// The base of every web agent: its startup information from the host application, its
	/// activity and capture files, and Internet Explorer's registry settings.
	/// </summary>
	public class WebEcsBase
	{
		private const string ECS_INFO_FILE = @"c:\norrimex\ecs\EcsInfo.ccs";
		private const string ECS_ACTIVITY_FILE = @"c:\norrimex\ecs\EcsActivity.txt";
		private const string ECS_CAPTURE_FILE = @"c:\norrimex\ecs\EcsCapture.xml";
		private const string TRANSMIT_MODE = "TransmitMode";
		private const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

		public String sTransmitMode = "";
		public XmlTextWriter XmlCaptureWriter;

		private RegistryKey rkInternetExplorer;
		private RegistryKey rkInternetSettings;

		/// <summary>
		/// Reads the startup file that the host application writes, in the same way as the web
		/// script is read. The reader is closed so that the caller can delete the file.
		/// </summary>
		public void GetStartupInformation()
		{
			using (XmlTextReader xtrReader = new XmlTextReader(ECS_INFO_FILE))
			{
				xtrReader.XmlResolver = null;
				while (xtrReader.Read())
				{
					if (xtrReader.IsStartElement() && xtrReader.Name == TRANSMIT_MODE)
					{
						xtrReader.Read();
						sTransmitMode = xtrReader.ReadString();
					}
				}
			}
		}

		public void WriteActivityFile(String sText)
		{
			File.AppendAllText(ECS_ACTIVITY_FILE, DateTime.Now.ToString(TIME_FORMAT) + " " + sText + Environment.NewLine);
		}

		/// <summary>
		/// 1 starts the capture file anew with its root element, 0 adds an entry. Each entry is
		/// flushed at once, since the agent can end without QuitWebAgent.
		/// </summary>
		public void WriteCaptureFile(String sText, Int32 iNewFile)
		{
			if (iNewFile == 1)
			{
				XmlCaptureWriter = new XmlTextWriter(ECS_CAPTURE_FILE, Encoding.UTF8);
				XmlCaptureWriter.Formatting = Formatting.Indented;
				XmlCaptureWriter.WriteStartDocument();
				XmlCaptureWriter.WriteStartElement("EcsCapture");
			}
			WriteCaptureEntry(XmlCaptureWriter, sText);
		}

		/// <summary>
		/// Writes one timed entry to a capture file, for the agent and for its web driver.
		/// </summary>
		public static void WriteCaptureEntry(XmlTextWriter xtwWriter, String sText)
		{
			xtwWriter.WriteStartElement("Entry");
			xtwWriter.WriteAttributeString("Time", DateTime.Now.ToString(TIME_FORMAT));
			xtwWriter.WriteString(sText);
			xtwWriter.WriteEndElement();
			xtwWriter.Flush();
		}

		public Boolean InitializeOsSpecifics()
		{
			try
			{
				rkInternetExplorer = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer");
				rkInternetSettings = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings");
				return true;
			}
			catch (Exception e)
			{
				WriteCaptureFile("Internet Explorer's registry keys could not be opened: " + e.Message, 0);
				return false;
			}
		}

		public void SetDownloadDirectoryInRegistry(String sDirectory)
		{
			rkInternetExplorer.SetValue("Download Directory", sDirectory);
		}

		/// <summary>
		/// Puts https://host.domain in the trusted-sites zone (2).
		/// </summary>
		public void SetWebsiteAsTrustedSiteInRegistry(String sHost, String sDomain)
		{
			using (RegistryKey rkSite = rkInternetSettings.CreateSubKey(@"ZoneMap\Domains\" + sDomain + @"\" + sHost))
			{
				rkSite.SetValue("https", 2, RegistryValueKind.DWord);
			}
		}

		public void DisableIePopupBlocker()
		{
			using (RegistryKey rkNewWindows = rkInternetExplorer.CreateSubKey("New Windows"))
			{
				rkNewWindows.SetValue("PopupMgr", 0, RegistryValueKind.DWord);
			}
		}

		/// <summary>
		/// Logs the end of the run and closes the capture file. The process ends when Main returns.
		/// </summary>
		public void QuitWebAgent(String sAgentName)
		{
			WriteActivityFile(sAgentName + " Web ECS Finished");
			WriteCaptureFile(sAgentName + " Web ECS Finished", 0);
			XmlCaptureWriter.WriteEndDocument();
			XmlCaptureWriter.Close();
		}
	}
}
