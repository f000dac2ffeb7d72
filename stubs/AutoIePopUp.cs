// Stand-in for the library that answers Internet Explorer's pop-up dialogs in the named processes on
// Windows. There is no Internet Explorer here, so it only notes in the capture file what it watches for.
using System;
using WebEcsLibrary;

namespace AutoDialog
{
	public class AutoIePopUp
	{
		public AutoIePopUp(WebEcsBase webEcsBase, IeDriver.IeDriver ieDriver, params String[] sProcessNames)
		{
			webEcsBase.WriteCaptureFile("Watching for Internet Explorer pop-ups in " + String.Join(", ", sProcessNames), 0);
		}
	}
}
