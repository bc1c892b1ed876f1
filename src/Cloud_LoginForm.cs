/*
 * Runs the cloud sign-in window, which offers a browser-based sign-in on the first tab and a
 * user-name and password sign-in on the second. On load it first tries credentials stored in a
 * file under the program data path. If there are none, it shows the second tab when the system
 * major version is 5 or lower, and otherwise opens the web sign-in page with a random state value.
 * When the browser reaches the callback URL, the Navigating handler trades the returned code for a
 * token and a profile. It then maps that profile to an account through database stored procedures,
 * creating one if needed, and passes the result to DoLogin. Every sign-in path ends in DoLogin,
 * which checks and lowers the shared retry counter in CommonClass and closes the form on success.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LannoVel
{
	public class Cloud_LoginForm : Form
	{
		/// <summary>
		/// Decoded once in the constructor and reused for every SqlConnection the form opens.
		/// </summary>
		private string connectionString;
		/// <summary>
		/// MD5 of a random seed, set by the load handler and compared with the state value that
		/// comes back in the browser's callback URL; it stays empty if the web tab is never
		/// started.
		/// </summary>
		private string loginState;
		/// <summary>
		/// Keeps the last recovery code typed into the retrieve dialog, so it is offered again if
		/// the lookup fails; it is cleared after a successful lookup.
		/// </summary>
		private string recoveryCode;
		private IContainer components;
		private TextBox userNameTextBox;
		private TabControl loginTabControl;
		private TabPage webLoginTabPage;
		private TabPage accountLoginTabPage;
		private CheckBox rememberCheckBox;
		private Button loginButton;
		private Label passwordLabel;
		private TextBox passwordTextBox;
		private Label userNameLabel;
		private WebBrowser loginBrowser;
		private Button trialAccountButton;
		private Button retrieveAccountButton;
		private Label hintLabel;

		/// <summary>
		/// These fields are set before InitializeComponent wires up the Load and Navigating
		/// handlers that read them.
		/// </summary>
		public Cloud_LoginForm()
		{
			connectionString = CommonClass.my_LSGetEn.LSGetDeString(LocalizedText.StringTable.Get(22870));
			loginState = "";
			recoveryCode = "";
			InitializeComponent();
		}

		/// <summary>
		/// Acts only when the account tab (index 1) is selected. Because loginButton is the form's
		/// AcceptButton, pressing Enter while the web tab is showing does nothing.
		/// </summary>
		private void loginButton_Click(object sender, EventArgs e)
		{
			if (loginTabControl.SelectedIndex == 1)
			{
				DoLogin();
			}
		}

		/// <summary>
		/// Checks the two text boxes in order and refuses once CommonClass.CloudLogintrytimes has
		/// reached zero, then calls CommonClass.CloudLoginProcess. Success may save the credentials
		/// and closes the form; failure removes the saved file and may use up a try.
		/// </summary>
		private void DoLogin()
		{
			CommonClass.CloudUserInfo cloudUserInfo = default(CommonClass.CloudUserInfo);
			if (userNameTextBox.TextLength == 0)
			{
				// Each message is chosen by whether the current language name starts with a prefix
				// from the string table; the other branch shows the alternate-language text.
				if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(101222), LocalizedText.StringTable.Get(23236), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(101240), LocalizedText.StringTable.Get(47020), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				// Focus moves to the empty field, and a failed check here uses up no try.
				userNameTextBox.Focus();
			}
			else if (passwordTextBox.TextLength == 0)
			{
				if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(101284), LocalizedText.StringTable.Get(23236), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(101302), LocalizedText.StringTable.Get(47020), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				passwordTextBox.Focus();
			}
			else
			{
				cloudUserInfo.username = userNameTextBox.Text;
				cloudUserInfo.userpass = passwordTextBox.Text;
				// No sign-in call is made once the counter is at or below zero. The counter is
				// lowered only in the failure branch below and by the trial button.
				if (CommonClass.CloudLogintrytimes <= 0)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
					{
						MessageBox.Show(LocalizedText.StringTable.Get(101358), LocalizedText.StringTable.Get(101392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						MessageBox.Show(LocalizedText.StringTable.Get(101400), LocalizedText.StringTable.Get(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				else if (CommonClass.CloudLoginProcess(cloudUserInfo))
				{
					if (rememberCheckBox.Checked)
					{
						try
						{
							// The saved text is the password, a separator and the user name,
							// passed through LSGetEnString twice. FileMode.Create overwrites any
							// earlier file, and write errors are swallowed, so a successful login
							// still closes the form.
							string encoded = CommonClass.my_LSGetEn.LSGetEnString(passwordTextBox.Text + LocalizedText.StringTable.Get(101496) + userNameTextBox.Text);
							string saved = CommonClass.my_LSGetEn.LSGetEnString(encoded);
							byte[] bytes = Encoding.UTF8.GetBytes(saved);
							using (FileStream fileStream = new FileStream(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(39764), FileMode.Create))
							{
								fileStream.Write(bytes, 0, bytes.Length);
							}
						}
						catch
						{
						}
					}
					// The count shown is CloudUserLogged plus one, so a value of 2 displays 3. No
					// message appears when the level is zero or the value is exactly 1.
					if (CommonClass.CloudUserLevel > 0 && CommonClass.CloudUserLogged != 1)
					{
						string message = "";
						if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
						{
							string prefix = LocalizedText.StringTable.Get(101518);
							int loginCount = CommonClass.CloudUserLogged + 1;
							message = prefix + loginCount.ToString() + LocalizedText.StringTable.Get(38576);
						}
						else
						{
							string prefix = LocalizedText.StringTable.Get(101612);
							int loginCount = CommonClass.CloudUserLogged + 1;
							message = prefix + loginCount.ToString() + LocalizedText.StringTable.Get(39108);
						}
						MessageBox.Show(message, LocalizedText.StringTable.Get(39138), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					// Closing here is the only exit on success; the failure branch leaves the form
					// open for another attempt.
					Close();
				}
				else
				{
					// A failed login deletes the stored credentials, so the next load does not
					// sign in with them again; delete errors are ignored.
					try
					{
						if (File.Exists(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(39764)))
						{
							File.Delete(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(39764));
						}
					}
					catch
					{
					}
					string message = "";
					// A CloudUserLogged value of -1 gets its own message and does not lower the
					// retry counter. Any other failure costs one try, so with a counter of 3 the
					// fourth attempt is refused before CloudLoginProcess is called.
					if (CommonClass.CloudUserLogged == -1)
					{
						message = ((!CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406))) ? LocalizedText.StringTable.Get(101948) : LocalizedText.StringTable.Get(101884));
					}
					else
					{
						CommonClass.CloudLogintrytimes--;
						message = ((!CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406))) ? LocalizedText.StringTable.Get(102204) : LocalizedText.StringTable.Get(102166));
					}
					MessageBox.Show(message, LocalizedText.StringTable.Get(102332), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		/// <summary>
		/// Stored credentials take priority and skip the web flow entirely; without them the form
		/// picks a sign-in tab.
		/// </summary>
		private void Cloud_LoginForm_Load(object sender, EventArgs e)
		{
			try
			{
				string savedData = "";
				if (File.Exists(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(39764)))
				{
					using (FileStream fileStream = new FileStream(CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(39764), FileMode.Open))
					{
						// An empty file leaves savedData empty, so control falls through to the
						// tab selection below.
						int length = (int)fileStream.Length;
						if (length > 0)
						{
							byte[] buffer = new byte[length];
							fileStream.Read(buffer, 0, buffer.Length);
							savedData = CommonClass.softwareencoding.GetString(buffer);
						}
					}
					if (!string.IsNullOrEmpty(savedData))
					{
						// Decoding applies LSGetDeString twice, undoing the two LSGetEnString
						// calls in DoLogin. Part 0 is taken as the password and part 2 as the user
						// name, so a split with fewer than three parts throws, and the empty catch
						// sends control on to the tab selection.
						string[] parts = CommonClass.my_LSGetEn.LSGetDeString(CommonClass.my_LSGetEn.LSGetDeString(savedData)).Split(new string[1]
						{
							LocalizedText.StringTable.Get(40332)
						}, StringSplitOptions.None);
						passwordTextBox.Text = parts[0];
						userNameTextBox.Text = parts[2];
						// The return skips loading the web page whether or not this login
						// succeeds.
						DoLogin();
						return;
					}
				}
			}
			catch
			{
			}
			// When the system major version is 5 or lower, the web tab is not used and the account
			// tab is selected instead.
			if (WindowsVer.GetSystemVersion().Major <= 5)
			{
				loginTabControl.SelectedIndex = 1;
				return;
			}
			// 16 random bytes become a 24-character Base64 string. Its MD5 hash is stored as
			// loginState and appended to the sign-in URL, so the callback can be matched to this
			// form.
			byte[] stateBytes = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(stateBytes);
			}
			string stateSeed = Convert.ToBase64String(stateBytes);
			loginState = CommonClass.GetMD5Hash(stateSeed);
			string url = LocalizedText.StringTable.Get(102358) + loginState;
			// Script errors on the remote page are suppressed so they do not raise dialogs inside
			// the browser control.
			loginBrowser.ScriptErrorsSuppressed = true;
			loginBrowser.Url = new Uri(url);
		}

		/// <summary>
		/// Inspects every URL the browser is about to load. e.Cancel is never set, so navigation
		/// always continues and this handler only reacts to markers in the URL.
		/// </summary>
		private void loginBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			string url = e.Url.ToString();
			if (string.IsNullOrEmpty(url))
			{
				if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
				{
					MessageBox.Show(LocalizedText.StringTable.Get(102770), LocalizedText.StringTable.Get(101392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					MessageBox.Show(LocalizedText.StringTable.Get(102786), LocalizedText.StringTable.Get(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return;
			}
			// When the state marker is present, the text getsubstring extracts there must compare
			// equal to loginState. On a mismatch both values are shown and the code marker below
			// is not processed in this call.
			if (url.IndexOf(LocalizedText.StringTable.Get(102810)) != -1)
			{
				string returnedState = CommonClass.getsubstring(url, LocalizedText.StringTable.Get(102810), "", "", false, false, false);
				if (string.Compare(loginState, returnedState) != 0)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
					{
						MessageBox.Show(LocalizedText.StringTable.Get(102828) + loginState + LocalizedText.StringTable.Get(102850) + returnedState, LocalizedText.StringTable.Get(101392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						MessageBox.Show(LocalizedText.StringTable.Get(102860) + loginState + LocalizedText.StringTable.Get(102850) + returnedState, LocalizedText.StringTable.Get(47020), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					return;
				}
			}
			// The code marker starts a two-request exchange: the code is traded for a token and a
			// user id, which are then used to fetch the profile name and id.
			if (url.IndexOf(LocalizedText.StringTable.Get(102904)) != -1)
			{
				string appId = LocalizedText.StringTable.Get(102920);
				string appKey = LocalizedText.StringTable.Get(102960);
				string code = "";
				string token = "";
				string tokenUserId = "";
				string profileName = "";
				string profileId = "";
				// The code is cut from the URL between the marker and a delimiter, then placed
				// with the app id and key into the first request URL.
				code = CommonClass.getsubstring(url, LocalizedText.StringTable.Get(102904), LocalizedText.StringTable.Get(5902), "", false, false, false);
				string requestUriString = LocalizedText.StringTable.Get(103028) + appId + LocalizedText.StringTable.Get(103144) + appKey + LocalizedText.StringTable.Get(103164) + code + LocalizedText.StringTable.Get(103180);
				// DefaultCredentials and UTF-8 apply to both requests made with this WebClient.
				WebClient webClient = new WebClient();
				webClient.Credentials = CredentialCache.DefaultCredentials;
				webClient.Encoding = Encoding.UTF8;
				string response;
				try
				{
					// A WebException on either request ends the handler with no message.
					response = webClient.DownloadString(requestUriString);
				}
				catch (WebException)
				{
					return;
				}
				// A response containing the error marker is shown to the user in full, and the
				// flow stops.
				if (response.Contains(LocalizedText.StringTable.Get(103244)))
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
					{
						MessageBox.Show(LocalizedText.StringTable.Get(103262) + response, LocalizedText.StringTable.Get(101392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						MessageBox.Show(LocalizedText.StringTable.Get(103284) + response, LocalizedText.StringTable.Get(47020), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				else
				{
					token = CommonClass.getsubstring(response, LocalizedText.StringTable.Get(103308), LocalizedText.StringTable.Get(5718), "", false, false, false);
					tokenUserId = CommonClass.getsubstring(response, LocalizedText.StringTable.Get(103344), LocalizedText.StringTable.Get(5718), "", false, false, false);
					string requestUriString2 = LocalizedText.StringTable.Get(103368) + token + LocalizedText.StringTable.Get(103476) + tokenUserId + LocalizedText.StringTable.Get(103496);
					try
					{
						response = webClient.DownloadString(requestUriString2);
					}
					catch (WebException)
					{
						return;
					}
					if (response.Contains(LocalizedText.StringTable.Get(103244)))
					{
						if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
						{
							MessageBox.Show(LocalizedText.StringTable.Get(103522) + response, LocalizedText.StringTable.Get(101392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
						else
						{
							MessageBox.Show(LocalizedText.StringTable.Get(103544) + response, LocalizedText.StringTable.Get(47020), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
					else
					{
						profileName = CommonClass.getsubstring(response, LocalizedText.StringTable.Get(103568), LocalizedText.StringTable.Get(5718), "", false, false, false);
						profileId = CommonClass.getsubstring(response, LocalizedText.StringTable.Get(103596), LocalizedText.StringTable.Get(5718), "", false, false, false);
						// Both profile values must be non-empty; otherwise nothing more happens
						// and the form stays open.
						if (!string.IsNullOrEmpty(profileName) && !string.IsNullOrEmpty(profileId))
						{
							string userName = "";
							string password = "";
							try
							{
								// The stored procedure looks up an existing account by profile id.
								// Column 0 is read as the user name and column 1 as the password;
								// NULL columns leave them empty.
								using (SqlConnection sqlConnection = new SqlConnection(connectionString))
								{
									sqlConnection.Open();
									using (SqlCommand sqlCommand = new SqlCommand(LocalizedText.StringTable.Get(103622), sqlConnection))
									{
										sqlCommand.CommandType = CommandType.StoredProcedure;
										sqlCommand.Parameters.Add(new SqlParameter(LocalizedText.StringTable.Get(103658), SqlDbType.NVarChar, 30)).Value = profileId;
										using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
										{
											if (sqlDataReader.Read())
											{
												if (!sqlDataReader.IsDBNull(0))
												{
													userName = sqlDataReader.GetString(0);
												}
												if (!sqlDataReader.IsDBNull(1))
												{
													password = sqlDataReader.GetString(1);
												}
											}
										}
									}
								}
							}
							catch
							{
								// Any database failure ends the handler without a message.
								return;
							}
							// An existing account skips registration and signs in straight away on
							// the account tab.
							if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
							{
								loginTabControl.SelectedIndex = 1;
								userNameTextBox.Text = userName;
								passwordTextBox.Text = password;
								DoLogin();
								return;
							}
							// The first try uses a prefix plus a 6-digit number (100000-999999)
							// and a 5-digit password; each retry switches to another prefix with a
							// 7-digit number.
							string number = RandomNumber(100000, 999999).ToString();
							userName = LocalizedText.StringTable.Get(103688) + number;
							password = RandomNumber(10000, 99999).ToString();
							int attempts = 0;
							// RegisterAccount returns false both for a taken name and for any
							// database error, so either one leads to a retry, with a 90 ms pause
							// between tries.
							while (!RegisterAccount(userName, password, profileName, profileId))
							{
								number = RandomNumber(1000000, 9999999).ToString();
								userName = LocalizedText.StringTable.Get(103698) + number;
								password = RandomNumber(10000, 99999).ToString();
								attempts++;
								Thread.Sleep(90);
								if (attempts > 30)
								{
									break;
								}
							}
							// attempts exceeds 30 only after 31 failed calls; any success leaves
							// it at 30 or less, which is how success is recognised here.
							if (attempts > 30)
							{
								MessageBox.Show(LocalizedText.StringTable.Get(103706), LocalizedText.StringTable.Get(103768), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
							else
							{
								// One language's message includes the new user name, the other's
								// only the profile name. Either way the new account is then signed
								// in through DoLogin.
								MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)) ? (LocalizedText.StringTable.Get(103812) + profileName + LocalizedText.StringTable.Get(103824) + userName) : (LocalizedText.StringTable.Get(103792) + profileName), LocalizedText.StringTable.Get(99154), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								loginTabControl.SelectedIndex = 1;
								userNameTextBox.Text = userName;
								passwordTextBox.Text = password;
								DoLogin();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws 4 bytes from the system cryptographic generator and maps them into the inclusive
		/// range [min, max] with a modulo. For 10000..99999 the range is 90000, so a raw value of
		/// 1,000,000 gives 1,000,000 % 90000 = 10000, and adding min gives 20000.
		/// </summary>
		private int RandomNumber(int min, int max)
		{
			byte[] buffer = new byte[4];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(buffer);
			}
			// Long arithmetic keeps max - min + 1 from overflowing. The range is zero or less only
			// when max is below min, and then min is returned.
			long range = (long)max - min + 1;
			if (range <= 0)
			{
				return min;
			}
			return (int)(min + BitConverter.ToUInt32(buffer, 0) % range);
		}

		/// <summary>
		/// After a Yes answer, creates a throwaway account with a random name and password, fills
		/// the account tab with it and shows the credentials; it does not sign in.
		/// </summary>
		private void trialAccountButton_Click(object sender, EventArgs e)
		{
			string userName = string.Empty;
			string password = string.Empty;
			string prompt = "";
			if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)))
			{
				prompt = LocalizedText.StringTable.Get(103860);
			}
			else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
			{
				prompt = LocalizedText.StringTable.Get(104012);
			}
			if (MessageBox.Show((!CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406))) ? LocalizedText.StringTable.Get(104166) : prompt, LocalizedText.StringTable.Get(99154), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
			{
				// A trial needs more than two tries left and uses up one, so a counter of 3 allows
				// one trial and leaves 2 for logins.
				if (CommonClass.CloudLogintrytimes <= 2)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
					{
						MessageBox.Show(LocalizedText.StringTable.Get(104744), LocalizedText.StringTable.Get(101392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						MessageBox.Show(LocalizedText.StringTable.Get(104784), LocalizedText.StringTable.Get(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					return;
				}
				string number = RandomNumber(100000, 999999).ToString();
				userName = LocalizedText.StringTable.Get(104928) + number;
				password = RandomNumber(10000, 99999).ToString();
				int attempts = 0;
				// Uses the same retry scheme as the web path, with a fixed profile name from the
				// string table, an empty profile id and 110 ms pauses. The limit is 21 calls:
				// attempts exceeds 20 only when all of them fail.
				while (!RegisterAccount(userName, password, LocalizedText.StringTable.Get(104938), ""))
				{
					number = RandomNumber(1000000, 9999999).ToString();
					userName = LocalizedText.StringTable.Get(103698) + number;
					password = RandomNumber(10000, 99999).ToString();
					attempts++;
					Thread.Sleep(110);
					if (attempts > 20)
					{
						break;
					}
				}
				if (attempts > 20)
				{
					MessageBox.Show(LocalizedText.StringTable.Get(104958), LocalizedText.StringTable.Get(103768), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				loginTabControl.SelectedIndex = 1;
				userNameTextBox.Text = userName;
				passwordTextBox.Text = password;
				// The button stays disabled for the rest of this form's life, allowing one trial
				// per form instance.
				trialAccountButton.Enabled = false;
				CommonClass.CloudLogintrytimes--;
				if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
				{
					MessageBox.Show(LocalizedText.StringTable.Get(105020) + userName + LocalizedText.StringTable.Get(105080) + password, LocalizedText.StringTable.Get(105092), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show(LocalizedText.StringTable.Get(105104) + userName + LocalizedText.StringTable.Get(105288) + password, LocalizedText.StringTable.Get(105312), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// Returns true only when the name check finds no existing entry and the insert runs
		/// without an exception. The early return false inside the using still disposes the
		/// connection.
		/// </summary>
		private bool RegisterAccount(string userName, string password, string profileName, string profileId)
		{
			bool result = false;
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					int existing = 0;
					using (SqlCommand sqlCommand = new SqlCommand(LocalizedText.StringTable.Get(105330), sqlConnection))
					{
						sqlCommand.CommandType = CommandType.StoredProcedure;
						sqlCommand.Parameters.Add(new SqlParameter(LocalizedText.StringTable.Get(39212), SqlDbType.NVarChar, 20)).Value = userName;
						using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
						{
							// The first column of the first row is read as a count of matching
							// names; no row or a NULL counts as zero.
							if (sqlDataReader.Read() && !sqlDataReader.IsDBNull(0))
							{
								existing = sqlDataReader.GetInt32(0);
							}
						}
					}
					if (existing > 0)
					{
						return false;
					}
					using (SqlCommand sqlCommand2 = new SqlCommand(LocalizedText.StringTable.Get(105366), sqlConnection))
					{
						sqlCommand2.CommandType = CommandType.StoredProcedure;
						sqlCommand2.Parameters.Add(new SqlParameter(LocalizedText.StringTable.Get(39212), SqlDbType.NVarChar, 50)).Value = userName;
						sqlCommand2.Parameters.Add(new SqlParameter(LocalizedText.StringTable.Get(39990), SqlDbType.NVarChar, 50)).Value = password;
						sqlCommand2.Parameters.Add(new SqlParameter(LocalizedText.StringTable.Get(39968), SqlDbType.NVarChar, 50)).Value = profileName;
						sqlCommand2.Parameters.Add(new SqlParameter(LocalizedText.StringTable.Get(40068), SqlDbType.NVarChar, 30)).Value = profileId;
						// The last parameter stores the software version and defaultysms joined by
						// a separator from the string table.
						sqlCommand2.Parameters.Add(new SqlParameter(LocalizedText.StringTable.Get(40126), SqlDbType.NVarChar)).Value = CommonClass.softwareversion.ToString() + LocalizedText.StringTable.Get(9278) + CommonClass.defaultysms.ToString();
						sqlCommand2.ExecuteNonQuery();
						sqlCommand2.Dispose();
						result = true;
					}
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Asks for a recovery code in ExtinputForm, prefilled with the last one entered, and looks
		/// up the matching account. Only a Yes result with non-empty input triggers the lookup.
		/// </summary>
		private void retrieveAccountButton_Click(object sender, EventArgs e)
		{
			string prompt = "";
			ExtinputForm extinputForm = new ExtinputForm();
			if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)))
			{
				prompt = LocalizedText.StringTable.Get(105394);
			}
			else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
			{
				prompt = LocalizedText.StringTable.Get(105426);
			}
			extinputForm.VariableName = ((!CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406))) ? LocalizedText.StringTable.Get(105458) : prompt);
			extinputForm.InputData = recoveryCode;
			extinputForm.ShowDialog();
			if (extinputForm.DialogResult == DialogResult.Yes)
			{
				recoveryCode = extinputForm.InputData;
				if (!string.IsNullOrEmpty(recoveryCode))
				{
					string userName = "";
					string password = "";
					try
					{
						using (SqlConnection sqlConnection = new SqlConnection(connectionString))
						{
							sqlConnection.Open();
							using (SqlCommand sqlCommand = new SqlCommand(LocalizedText.StringTable.Get(105580), sqlConnection))
							{
								sqlCommand.CommandType = CommandType.StoredProcedure;
								// Column 0 of the first row is taken as the user name and column 1
								// as the password.
								sqlCommand.Parameters.Add(new SqlParameter(LocalizedText.StringTable.Get(40166), SqlDbType.NVarChar, 50)).Value = recoveryCode;
								using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
								{
									if (sqlDataReader.Read())
									{
										if (!sqlDataReader.IsDBNull(0))
										{
											userName = sqlDataReader.GetString(0);
										}
										if (!sqlDataReader.IsDBNull(1))
										{
											password = sqlDataReader.GetString(1);
										}
									}
								}
							}
						}
					}
					catch
					{
					}
					// Database errors are swallowed above, so they show the same not-found message
					// as an unknown code; recoveryCode is kept for the next try.
					if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
					{
						if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
						{
							MessageBox.Show(LocalizedText.StringTable.Get(105624), LocalizedText.StringTable.Get(105676), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
						else
						{
							MessageBox.Show(LocalizedText.StringTable.Get(105692), LocalizedText.StringTable.Get(105884), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
					else
					{
						// The credentials found only fill the account tab; the user still presses
						// the login button, which runs DoLogin.
						userNameTextBox.Text = userName;
						passwordTextBox.Text = password;
						recoveryCode = "";
						if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
						{
							MessageBox.Show(LocalizedText.StringTable.Get(105918), LocalizedText.StringTable.Get(105982), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							MessageBox.Show(LocalizedText.StringTable.Get(105994), LocalizedText.StringTable.Get(105312), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the two tabs, applies layout and text from the form's resources, and wires up the
		/// Load, Navigating and Click handlers. The remember box starts checked, and the login
		/// button is the form's AcceptButton.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Cloud_LoginForm));
			userNameTextBox = new TextBox();
			loginTabControl = new TabControl();
			webLoginTabPage = new TabPage();
			loginBrowser = new WebBrowser();
			accountLoginTabPage = new TabPage();
			hintLabel = new Label();
			retrieveAccountButton = new Button();
			trialAccountButton = new Button();
			rememberCheckBox = new CheckBox();
			loginButton = new Button();
			passwordLabel = new Label();
			passwordTextBox = new TextBox();
			userNameLabel = new Label();
			loginTabControl.SuspendLayout();
			webLoginTabPage.SuspendLayout();
			accountLoginTabPage.SuspendLayout();
			SuspendLayout();
			resources.ApplyResources(userNameTextBox, LocalizedText.StringTable.Get(106256));
			userNameTextBox.Name = LocalizedText.StringTable.Get(106256);
			loginTabControl.Controls.Add(webLoginTabPage);
			loginTabControl.Controls.Add(accountLoginTabPage);
			resources.ApplyResources(loginTabControl, LocalizedText.StringTable.Get(75446));
			loginTabControl.Name = LocalizedText.StringTable.Get(75446);
			loginTabControl.SelectedIndex = 0;
			webLoginTabPage.Controls.Add(loginBrowser);
			resources.ApplyResources(webLoginTabPage, LocalizedText.StringTable.Get(75514));
			webLoginTabPage.Name = LocalizedText.StringTable.Get(75514);
			webLoginTabPage.UseVisualStyleBackColor = true;
			resources.ApplyResources(loginBrowser, LocalizedText.StringTable.Get(106292));
			loginBrowser.Name = LocalizedText.StringTable.Get(106292);
			loginBrowser.Navigating += loginBrowser_Navigating;
			accountLoginTabPage.Controls.Add(hintLabel);
			accountLoginTabPage.Controls.Add(retrieveAccountButton);
			accountLoginTabPage.Controls.Add(trialAccountButton);
			accountLoginTabPage.Controls.Add(rememberCheckBox);
			accountLoginTabPage.Controls.Add(loginButton);
			accountLoginTabPage.Controls.Add(passwordLabel);
			accountLoginTabPage.Controls.Add(passwordTextBox);
			accountLoginTabPage.Controls.Add(userNameLabel);
			accountLoginTabPage.Controls.Add(userNameTextBox);
			resources.ApplyResources(accountLoginTabPage, LocalizedText.StringTable.Get(77042));
			accountLoginTabPage.Name = LocalizedText.StringTable.Get(77042);
			accountLoginTabPage.UseVisualStyleBackColor = true;
			resources.ApplyResources(hintLabel, LocalizedText.StringTable.Get(41412));
			hintLabel.ForeColor = Color.Blue;
			hintLabel.Name = LocalizedText.StringTable.Get(41412);
			resources.ApplyResources(retrieveAccountButton, LocalizedText.StringTable.Get(106318));
			retrieveAccountButton.Name = LocalizedText.StringTable.Get(106318);
			retrieveAccountButton.UseVisualStyleBackColor = true;
			retrieveAccountButton.Click += retrieveAccountButton_Click;
			resources.ApplyResources(trialAccountButton, LocalizedText.StringTable.Get(106354));
			trialAccountButton.Name = LocalizedText.StringTable.Get(106354);
			trialAccountButton.UseVisualStyleBackColor = true;
			trialAccountButton.Click += trialAccountButton_Click;
			resources.ApplyResources(rememberCheckBox, LocalizedText.StringTable.Get(106382));
			rememberCheckBox.Checked = true;
			rememberCheckBox.CheckState = CheckState.Checked;
			rememberCheckBox.Name = LocalizedText.StringTable.Get(106382);
			rememberCheckBox.UseVisualStyleBackColor = true;
			resources.ApplyResources(loginButton, LocalizedText.StringTable.Get(106422));
			loginButton.Name = LocalizedText.StringTable.Get(106422);
			loginButton.UseVisualStyleBackColor = true;
			loginButton.Click += loginButton_Click;
			resources.ApplyResources(passwordLabel, LocalizedText.StringTable.Get(36066));
			passwordLabel.Name = LocalizedText.StringTable.Get(36066);
			resources.ApplyResources(passwordTextBox, LocalizedText.StringTable.Get(106454));
			passwordTextBox.Name = LocalizedText.StringTable.Get(106454);
			resources.ApplyResources(userNameLabel, LocalizedText.StringTable.Get(35868));
			userNameLabel.Name = LocalizedText.StringTable.Get(35868);
			base.AcceptButton = loginButton;
			resources.ApplyResources(this, LocalizedText.StringTable.Get(36082));
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(loginTabControl);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = LocalizedText.StringTable.Get(106488);
			base.Load += Cloud_LoginForm_Load;
			loginTabControl.ResumeLayout(false);
			webLoginTabPage.ResumeLayout(false);
			accountLoginTabPage.ResumeLayout(false);
			accountLoginTabPage.PerformLayout();
			ResumeLayout(false);
		}
	}
}
