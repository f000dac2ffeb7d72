/*
 * Runs one agent session from the constructor, which Main only starts. It reads one-time startup
 * information and chooses which response file extensions to download from the transmit mode. It
 * then creates the script's upload and download folders and sets browser registry options. Finally
 * it runs the viewer form until it closes and quits the agent.
 */
using System;
using System.IO;
using System.Reflection;

using System.Collections;
using System.Windows.Forms;

using WebEcsLibrary;
using IeDriver;
using NativeWin32;
using AutoDialog;

namespace WebEcs
{
    public class MedicaidOhMain : WebEcsBase
     {
        public IeDriver.IeDriver ieDriver;
        public WebDriver webDriver;
        public WebViewer webViewer;
        public WebScript webScript;
        public AutoIePopUp autoIePopUp;
        public CheckForUserAbort checkUserAbort;

        public Int32 iViewerListIndex = 0;
        public Boolean bPasswordChanged = false;

        public Int32 iViewerFilesUploaded = 0;
        public Int32 iViewerFilesDownloaded = 0;

        public ArrayList alDownloadTypeList = new ArrayList();

        //New for GUI
        public ArrayList alViewerFileNames = new ArrayList();
        public ArrayList alViewerFileIds = new ArrayList();
        public String sViewerFileName = "";
        
        /// <summary>
        /// Windows Forms and COM browser automation need a single-threaded apartment on the main
        /// thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {       
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new MedicaidOhMain();
        }

        /// <summary>
        /// The whole run happens here, and the call to Application.Run blocks until the viewer
        /// window closes.
        /// </summary>
        public MedicaidOhMain( )
        {
            WriteActivityFile("Medicaid OH Web ECS Started");
            WriteCaptureFile("Medicaid OH Web ECS Started", 1);
            WriteCaptureFile("Getting agent startup information from Norrimex", 0);

            if (File.Exists("c:\\norrimex\\ecs\\EcsInfo.ccs"))
            {
                GetStartupInformation();
                // The startup file is deleted once it has been read, so a later launch without a
                // fresh file stops at the else branch.
                File.Delete("c:\\norrimex\\ecs\\EcsInfo.ccs");
            }
            else
            {
                WriteCaptureFile("Agent startup script not found", 0);
                // Returning here skips QuitWebAgent, so only the capture message records the
                // failed start.
                return;
            }

            // The list is filled only if startup left it empty. For example, mode "4" yields just
            // ".835", while any other mode yields ".999", ".824" and ".277".
            if (alDownloadTypeList.Count == 0)
            {
                //Used for identifying what to download based on the type of transaction sent
                if (sTransmitMode.Equals("4"))
                {
                    alDownloadTypeList.Add(".835");
                }
                else
                {
                    alDownloadTypeList.Add(".999");
                    alDownloadTypeList.Add(".824");
                    alDownloadTypeList.Add(".277");
                }
            }
            
            WriteCaptureFile("Initializing Web Script", 0);
            webScript = new WebScript();
            webScript.InitializeWebScript();
            if (!Directory.Exists(webScript.sUploadDirectory)) { Directory.CreateDirectory(webScript.sUploadDirectory); }
            if (!Directory.Exists(webScript.sDownloadDirectory)) { Directory.CreateDirectory(webScript.sDownloadDirectory); }
            
            if (InitializeOsSpecifics())
            {
                // The folder already exists at this point because it was created above.
                SetDownloadDirectoryInRegistry(webScript.sDownloadDirectory);
                SetWebsiteAsTrustedSiteInRegistry(webScript.sProductionHost, webScript.sDomain); //Put the production site in the trusted sites
                SetWebsiteAsTrustedSiteInRegistry(webScript.sTestingHost, webScript.sDomain);
                DisableIePopupBlocker();

                new AutoIePopUp(this, null, "MedicaidOh.exe", "MedicaidOh.vshost.exe");
                new CheckForUserAbort(this, null);

                WriteCaptureFile("Initializing Web Driver", 0);
                webDriver = new WebDriver();

                // The capture log is wired up before the viewer is created, which uses the driver.
                webDriver.InitializeCaptureLog(XmlCaptureWriter);

                webViewer = new WebViewer(this);

                Application.Run(webViewer);
            }

            // This is reached after the viewer closes, or at once when OS setup fails.
            QuitWebAgent("Medicaid OH");
        }
    }
}
