/*
 * Checks how the script file overrides the web script's defaults, both when it parses and when it
 * fails part way through.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace WebEcs.Tests
{
	public class WebScriptTests : WorkFolder
	{
		private const string SCRIPT_FILE = @"c:\norrimex\ecs\MedicaidOh\MedicaidOhScript.ccs";

		[Fact]
		public void ScriptFileReplacesOnlyTheKeysItHolds()
		{
			// The comment and the Portal wrapper are passed over, and the empty LogOffJavaScript
			// element yields an empty string.
			File.WriteAllText(SCRIPT_FILE, "<?xml version=\"1.0\"?>\n<MedicaidOhScript>\n  <!-- portal settings -->\n  <Portal>\n"
				+ "    <ScriptVersion>7</ScriptVersion>\n    <ProductionUrl>https://portal.test/</ProductionUrl><Domain>portal.test</Domain>\n"
				+ "    <LogOffJavaScript></LogOffJavaScript>\n  </Portal>\n</MedicaidOhScript>\n");
			WebScript webScript = new WebScript();

			webScript.InitializeWebScript();

			Assert.Equal("7", webScript.sVersion);
			Assert.Equal("https://portal.test/", webScript.sProductionUrl);
			Assert.Equal("portal.test", webScript.sDomain);
			Assert.Equal("", webScript.sLogOffJavaScript);
			Assert.Equal("odm-prod.bes.svcs", webScript.sProductionHost);
			Assert.Equal(@"c:\norrimex\ecs\MedicaidOh\Download\", webScript.sDownloadDirectory);
		}

		[Fact]
		public void MalformedScriptThrowsWithTheFieldsBeforeItReplaced()
		{
			// The mismatched end tag throws after ScriptVersion is read but before Domain is
			// stored, so Domain keeps its default.
			File.WriteAllText(SCRIPT_FILE, "<?xml version=\"1.0\"?><MedicaidOhScript><ScriptVersion>7</ScriptVersion><Domain>a</Oops></MedicaidOhScript>");
			WebScript webScript = new WebScript();

			Assert.Throws<XmlException>(() => webScript.InitializeWebScript());
			Assert.Equal("7", webScript.sVersion);
			Assert.Equal("hpe.com", webScript.sDomain);
		}
	}
}
