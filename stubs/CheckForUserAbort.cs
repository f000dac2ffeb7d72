// Working replacement for the library's user-abort watcher: Escape pressed in the agent's window ends
// the run, which then finishes through QuitWebAgent as a close does.
using System;
using System.Windows.Forms;
using WebEcsLibrary;

namespace NativeWin32
{
	public class CheckForUserAbort : IMessageFilter
	{
		private const Int32 WM_KEYDOWN = 0x0100;
		private WebEcsBase webEcsBase;

		public CheckForUserAbort(WebEcsBase webEcsBase, IeDriver.IeDriver ieDriver)
		{
			this.webEcsBase = webEcsBase;
			Application.AddMessageFilter(this);
		}

		public Boolean PreFilterMessage(ref Message m)
		{
			if (m.Msg == WM_KEYDOWN && (Keys)m.WParam.ToInt32() == Keys.Escape)
			{
				webEcsBase.WriteCaptureFile("User abort", 0);
				Application.Exit();
				return true;
			}
			return false;
		}
	}
}
