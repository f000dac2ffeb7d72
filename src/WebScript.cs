/*
 * Loads a set of web-page settings (URLs, host names, form-field names, button names, link text
 * and expected page messages) from a fixed XML file into public string fields on WebScript,
 * keeping the built-in defaults for anything the file does not set. InitializeWebScript opens the
 * file, walks its nodes and hands each start element to ProcessXmlElement. ProcessXmlElement
 * matches the element name against the constant keys and overwrites the matching field with the
 * element's text. Callers should run InitializeWebScript before reading the fields if they want
 * values from the file rather than the defaults.
 */
using System.IO;
using System.Xml;
using Microsoft.Win32;
using System.Windows.Forms;

namespace WebEcs
{
	public class WebScript
	{
		/// <summary>
		/// Absolute path of the settings file; if it does not exist, InitializeWebScript does
		/// nothing and every field keeps its default.
		/// </summary>
		private const string MEDICAID_OH_SCRIPT_FILE = @"c:\norrimex\ecs\MedicaidOh\MedicaidOhScript.ccs";
		/// <summary>
		/// Each constant is an XML element name, compared with reader.Name by exact, case-sensitive
		/// string equality, so the file must spell each tag exactly as written here, including the
		/// lowercase "box" in the re-enter password key.
		/// </summary>
		private const string SCRIPT_VERSION  = "ScriptVersion";
		private const string UPLOAD_DIRECTORY = "UploadDirectory";
		private const string DOWNLOAD_DIRECTORY = "DownloadDirectory";
		private const string PRODUCTION_URL = "ProductionUrl";
		private const string TESTING_URL = "TestingUrl";
		private const string DOMAIN = "Domain";
		private const string PRODUCTION_HOST = "ProductionHost";
		private const string TESTING_HOST = "TestingHost";
		private const string MAIN_FRAME_NAME = "MainFrameName";
		private const string USERNAME_EDITBOX = "UsernameEditBox";
		private const string PASSWORD_EDITBOX = "PasswordEditBox";
		private const string LOGON_FORM_ACTION = "LogonFormAction";
		private const string INVALID_LOGON_MESSAGE = "InvalidLogonMessage";
		private const string INVALID_USER_MESSAGE = "InvalidUserMessage";
		private const string PASSWORD_EXPIRED_MESSAGE = "PasswordExpiredMessage";
		private const string NEW_PASSWORD_EDITBOX = "NewPasswordEditBox";
		private const string REENTER_NEW_PASSWORD_EDITBOX = "ReEnterNewPasswordEditbox";
		private const string CHANGE_PASSWORD_FORM_NAME = "ChangePasswordFormName";
		private const string CHANGE_PASSWORD_BUTTON_NAME = "ChangePasswordButtonName";
		private const string PASSWORD_CHANGE_SUCCESS_MESSAGE = "PasswordChangeSuccessMessage";
		private const string HERE_TO_CONTINUE_LINK = "HereToContinueLink";

		/// <summary>
		/// Keys for the file submit, file retrieve and log-off steps; they work the same way as the
		/// logon and password-change keys above.
		/// </summary>
		private const string FILE_SUBMIT_JAVA_SCRIPT = "FileSubmitJavaScript";
		private const string FILE_RETRIEVE_JAVA_SCRIPT = "FileRetrieveJavaScript";
		private const string FILE_SUBMIT_MESSAGE = "FileSubmitMessage";
		private const string FILE_RETRIEVE_MESSAGE = "FileRetrieveMessage";
		private const string FILE_SUBMIT_EDIT_BOX = "FileSubmitEditBox";
		private const string CONTINUE_FILE_SUBMIT_BUTTON = "ContinueFileSubmitButton";
		private const string FILE_SUBMIT_SUCCESS_MESSAGE = "FileSubmitSuccessMessage";
		private const string SUBMISSION_BATCH_ID_HEADER = "SubmissionBatchIdHeader";
		private const string EXPAND_FILE_LIST_IMAGE = "ExpandFileListImage";
		private const string RETRIEVE_FILE_BUTTON_NAME = "RetrieveFileButtonName";
		private const string RETRIEVE_FILE_BUTTON_VALUE = "RetrieveFileButtonValue";
		private const string REMOVE_SELECTED_BUTTON_NAME = "RemoveSelectedButtonName";
		private const string REMOVE_SELECTED_BUTTON_VALUE = "RemoveSelectedButtonValue";
		private const string LOG_OFF_JAVA_SCRIPT = "LogOffJavaScript";

		/// <summary>
		/// Default values, used when the file is absent or lacks the matching element; a present
		/// element replaces the default even when its text is empty.
		/// </summary>
		public string sVersion = "0";
		public string sUploadDirectory = @"c:\norrimex\ecs\MedicaidOh\Upload\";
		public string sDownloadDirectory = @"c:\norrimex\ecs\MedicaidOh\Download\";
		public string sProductionUrl = "https://odm-prod.bes.svcs.hpe.com/";
		public string sTestingUrl = "https://odm-cert.bes.svcs.hpe.com/";
		public string sDomain = "hpe.com";
		public string sProductionHost = "odm-prod.bes.svcs";
		public string sTestingHost = "odm-cert.bes.svcs";
		/// <summary>
		/// No key is declared for this field and ProcessXmlElement never assigns it, so it always
		/// keeps this default.
		/// </summary>
		public string sHomePageTitle ="Web File Transfer System";
		public string sMainFrameName = "principalFrame";
		public string sUsernameEditBox = "j_username";
		public string sPasswordEditBox = "j_password";
		public string sLogonFormAction = "Logon";
		public string sInvalidLogonMessage = "The User ID or Password are not valid. Please try again.";
		public string sInvalidUserMessage = "The user you entered is invalid or is an invalid status.";
		public string sPasswordExpiredMessage = "Password Expired";
		public string sNewPasswordEditBox = "newPasswrd";
		public string sReEnterNewPasswordEditBox = "reEnterPasswrd";
		public string sChangePasswordFormName = "ResetPasswordBean";
		public string sChangePasswordButtonName = "Button1";
		public string sPasswordChangeSuccessMessage = "Password successfully changed.";
		public string sHereToContinueLink = "here";
		public string sFileSubmitJavaScript = "javascript:window.location='inputFile';";
		public string sFileRetrieveJavaScript = "javascript:window.location='fileRetrieve';";
		public string sFileSubmitMessage = "File Submit";
		public string sFileRetrieveMessage = "File Retrieve";
		public string sFileSubmitEditBox = "File_Id";
		public string sContinueFileSubmitButton = "Button1";
		public string sFileSubmitSuccessMessage = "Successfully Submitted";
		public string sSubmissionBatchIdHeader = "Submission Batch ID:";
		public string sExpandFileListImage = "/war-ohio-web-file-transfer/images/plus.jpg";
		public string sRetrieveFileButtonName = "Button1";
		public string sRetrieveFileButtonValue = "Retrieve";
		public string sRemoveSelectedButtonName = "Button1";
		public string sRemoveSelectedButtonValue = "Remove Selected";
		public string sLogOffJavaScript = "javascript:window.location='LogOff.jsp';";

		/// <summary>
		/// Fills the fields from the settings file. If the XML is malformed, the reader's exception
		/// reaches the caller after the finally block closes the file, and any fields already read
		/// keep their new values.
		/// </summary>
		public void InitializeWebScript()
		{
			if (File.Exists(MEDICAID_OH_SCRIPT_FILE))
			{
				XmlTextReader xtrReader = new XmlTextReader(MEDICAID_OH_SCRIPT_FILE);
				// With no resolver, the reader does not fetch external resources such as a
				// referenced DTD while parsing.
				xtrReader.XmlResolver = null;
				try
				{
					// Eat Up First Line.
						xtrReader.Read();

					// The outer Read and the calls inside ProcessXmlElement share the same reader
					// position, so each pass resumes where the last element's processing stopped.
					while (xtrReader.Read())
					{
						// IsStartElement first skips whitespace, comments and processing
						// instructions, so only element start tags reach ProcessXmlElement; end
						// tags and text nodes are passed over.
						if (xtrReader.IsStartElement())
						{
							// Elements with no matching key, including the root element, fall
							// through every test in ProcessXmlElement and are ignored.
							ProcessXmlElement (xtrReader);
						}
					}
				}
				finally
				{
					xtrReader.Close();
				}
			}
		}

		/// <summary>
		/// Sets at most one field per call. On a match it reads the text, leaving the reader on
		/// that element's end tag, which has the same name, so none of the later tests match.
		/// Example: for &lt;Domain&gt;example.org&lt;/Domain&gt;, the DOMAIN test matches, Read
		/// moves onto the text node and ReadString returns "example.org". If a key appears twice,
		/// the later element's value wins because each occurrence overwrites the field.
		/// </summary>
		public void ProcessXmlElement(XmlTextReader xtrReader)
		{
			if (xtrReader.Name == SCRIPT_VERSION)
			{
        // Read moves off the start tag onto its content. For <ScriptVersion></ScriptVersion> that
        // is the end tag, so ReadString returns "" and sVersion becomes empty.
        xtrReader.Read();
				// ReadString gathers consecutive text content up to the next non-text node, which
				// for a plain text element is its end tag.
				sVersion = xtrReader.ReadString();
			}
			if (xtrReader.Name == UPLOAD_DIRECTORY)
			{
				xtrReader.Read();
				sUploadDirectory = xtrReader.ReadString();
			}
			if (xtrReader.Name == DOWNLOAD_DIRECTORY)
			{
				xtrReader.Read();
				sDownloadDirectory = xtrReader.ReadString();
			}
			if (xtrReader.Name == PRODUCTION_URL)
			{
				xtrReader.Read();
				sProductionUrl = xtrReader.ReadString();
			}
			if (xtrReader.Name == TESTING_URL)
			{
				xtrReader.Read();
				sTestingUrl = xtrReader.ReadString();
			}
			if (xtrReader.Name == DOMAIN)
			{
				xtrReader.Read();
				sDomain = xtrReader.ReadString();
			}
			if (xtrReader.Name == PRODUCTION_HOST)
			{
				xtrReader.Read();
				sProductionHost = xtrReader.ReadString();
			}
			if (xtrReader.Name == TESTING_HOST)
			{
				xtrReader.Read();
				sTestingHost = xtrReader.ReadString();
			}
			if (xtrReader.Name == MAIN_FRAME_NAME)
			{
				xtrReader.Read();
				sMainFrameName = xtrReader.ReadString();
			}
			if (xtrReader.Name == USERNAME_EDITBOX)
			{
				xtrReader.Read();
				sUsernameEditBox = xtrReader.ReadString();
			}
			if (xtrReader.Name == PASSWORD_EDITBOX)
			{
				xtrReader.Read();
				sPasswordEditBox = xtrReader.ReadString();
			}
			if (xtrReader.Name == LOGON_FORM_ACTION)
			{
				xtrReader.Read();
				sLogonFormAction = xtrReader.ReadString();
			}
			if (xtrReader.Name == INVALID_LOGON_MESSAGE)
			{
				xtrReader.Read();
				sInvalidLogonMessage = xtrReader.ReadString();
			}
			if (xtrReader.Name == INVALID_USER_MESSAGE)
			{
				xtrReader.Read();
				sInvalidUserMessage = xtrReader.ReadString();
			}
			if (xtrReader.Name == PASSWORD_EXPIRED_MESSAGE)
			{
				xtrReader.Read();
				sPasswordExpiredMessage = xtrReader.ReadString();
			}
			if (xtrReader.Name == NEW_PASSWORD_EDITBOX)
			{
				xtrReader.Read();
				sNewPasswordEditBox = xtrReader.ReadString();
			}
			if (xtrReader.Name == REENTER_NEW_PASSWORD_EDITBOX)
			{
				xtrReader.Read();
				sReEnterNewPasswordEditBox = xtrReader.ReadString();
			}
			if (xtrReader.Name == CHANGE_PASSWORD_FORM_NAME)
			{
				xtrReader.Read();
				sChangePasswordFormName = xtrReader.ReadString();
			}
			if (xtrReader.Name == CHANGE_PASSWORD_BUTTON_NAME)
			{
				xtrReader.Read();
				sChangePasswordButtonName = xtrReader.ReadString();
			}
			// The message values are stored exactly as read, so any leading or trailing whitespace
			// inside the element becomes part of the stored string.
			if (xtrReader.Name == PASSWORD_CHANGE_SUCCESS_MESSAGE)
			{
				xtrReader.Read();
				sPasswordChangeSuccessMessage = xtrReader.ReadString();
			}
			if (xtrReader.Name == HERE_TO_CONTINUE_LINK)
			{
				xtrReader.Read();
				sHereToContinueLink = xtrReader.ReadString();
			}
			if (xtrReader.Name == FILE_SUBMIT_JAVA_SCRIPT)
			{
				xtrReader.Read();
				sFileSubmitJavaScript = xtrReader.ReadString();
			}
			if (xtrReader.Name == FILE_RETRIEVE_JAVA_SCRIPT)
			{
				xtrReader.Read();
				sFileRetrieveJavaScript = xtrReader.ReadString();
			}
			if (xtrReader.Name == FILE_SUBMIT_MESSAGE)
			{
				xtrReader.Read();
				sFileSubmitMessage = xtrReader.ReadString();
			}
			if (xtrReader.Name == FILE_RETRIEVE_MESSAGE)
			{
				xtrReader.Read();
				sFileRetrieveMessage = xtrReader.ReadString();
			}
			if (xtrReader.Name == FILE_SUBMIT_EDIT_BOX)
			{
				xtrReader.Read();
				sFileSubmitEditBox = xtrReader.ReadString();
			}
			if (xtrReader.Name == CONTINUE_FILE_SUBMIT_BUTTON)
			{
				xtrReader.Read();
				sContinueFileSubmitButton = xtrReader.ReadString();
			}
			if (xtrReader.Name == FILE_SUBMIT_SUCCESS_MESSAGE)
			{
				xtrReader.Read();
				sFileSubmitSuccessMessage = xtrReader.ReadString();
			}
			if (xtrReader.Name == SUBMISSION_BATCH_ID_HEADER)
			{
				xtrReader.Read();
				sSubmissionBatchIdHeader = xtrReader.ReadString();
			}
			if (xtrReader.Name == EXPAND_FILE_LIST_IMAGE)
			{
				xtrReader.Read();
				sExpandFileListImage = xtrReader.ReadString();
			}
			if (xtrReader.Name == RETRIEVE_FILE_BUTTON_NAME)
			{
				xtrReader.Read();
				sRetrieveFileButtonName = xtrReader.ReadString();
			}
			if (xtrReader.Name == RETRIEVE_FILE_BUTTON_VALUE)
			{
				xtrReader.Read();
				sRetrieveFileButtonValue = xtrReader.ReadString();
			}
			if (xtrReader.Name == REMOVE_SELECTED_BUTTON_NAME)
			{
				xtrReader.Read();
				sRemoveSelectedButtonName = xtrReader.ReadString();
			}
			if (xtrReader.Name == REMOVE_SELECTED_BUTTON_VALUE)
			{
				xtrReader.Read();
				sRemoveSelectedButtonValue = xtrReader.ReadString();
			}
			// This is the last key test. An element that matches none of the tests leaves the
			// reader where it was, and the loop in InitializeWebScript moves on from there.
			if (xtrReader.Name == LOG_OFF_JAVA_SCRIPT)
			{
				xtrReader.Read();
				sLogOffJavaScript = xtrReader.ReadString();
			}
		}
	}
}
