using System;
using System.Windows.Forms;
using System.Xml;

namespace WebEcsLibrary
{
	/// <summary>
	/// Drives the viewer's browser and records each step in the agent's capture file.
	/// </summary>
	public class WebDriver
	{
		private XmlTextWriter xtwCaptureWriter;

		public void InitializeCaptureLog(XmlTextWriter xtwWriter)
		{
			xtwCaptureWriter = xtwWriter;
		}

		public void Navigate(WebBrowser wbBrowser, String sUrl)
		{
			WebEcsBase.WriteCaptureEntry(xtwCaptureWriter, "Navigating to " + sUrl);
			wbBrowser.Navigate(sUrl);
		}
	}
}
