using System.Drawing;
using System.Windows.Forms;

namespace WebEcs
{
	/// <summary>
	/// The agent's window: a browser on the portal. Closing it ends Application.Run.
	/// </summary>
	public class WebViewer : Form
	{
		public WebBrowser wbBrowser = new WebBrowser();

		public WebViewer(MedicaidOhMain medicaidOhMain)
		{
			Text = "Medicaid OH Web ECS";
			ClientSize = new Size(1024, 768);
			wbBrowser.Dock = DockStyle.Fill;
			Controls.Add(wbBrowser);
			medicaidOhMain.webDriver.Navigate(wbBrowser, medicaidOhMain.webScript.sProductionUrl);
		}
	}
}
