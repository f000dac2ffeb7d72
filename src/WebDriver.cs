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
			xtwCaptureWriter.WriteStartElement("Entry");
			xtwCaptureWriter.WriteAttributeString("Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			xtwCaptureWriter.WriteString("Navigating to " + sUrl);
			xtwCaptureWriter.WriteEndElement();
			xtwCaptureWriter.Flush();
			wbBrowser.Navigate(sUrl);
		}
	}
}
