/*
 * Reads, writes and deletes values, keys, sections and the whole file of an INI file at Pfad
 * through the kernel32 profile-string functions. Each public member first checks Pfad, the file or
 * its directory, and returns quietly if a check fails. Exceptions are caught and written to the
 * console rather than rethrown. WertSchreiben adds a write permission to the file before every
 * write.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Text;

namespace TelnoVik
{
	public class INIDatei
	{
		public string Pfad;

		[DllImport("kernel32")]
		private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

		/// <summary>
		/// Binds to WritePrivateProfileString under another name. The ints are passed as 0, which
		/// becomes a null key, and a null key removes the whole section.
		/// </summary>
		[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
		private static extern int DeletePrivateProfileSection(string Section, int NoKey, int NoSetting, string FileName);

		public void DateiLöschen(bool FehlermeldungAnzeigen = false)
		{
			// When FehlermeldungAnzeigen is false, both checks are skipped and File.Delete runs
			// directly. Any exception it throws is then only printed.
			if (Pfad == "" && FehlermeldungAnzeigen)
			{
				return;
			}
			try
			{
				if (!File.Exists(Pfad) && FehlermeldungAnzeigen)
				{
					return;
				}
				File.Delete(Pfad);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// CallerMemberName fills in the caller's name, so a failure in WertSchreiben logs "Error
		/// in method WertSchreiben: ...".
		/// </summary>
		private static void LogError(string message, [CallerMemberName] string callingMethod = "")
		{
			string logMessage = "Error in method " + callingMethod + ": " + message;
			Console.WriteLine(logMessage);
		}

		public void SchlüsselLöschen(string Sektion, string Schlüssel)
		{
			try
			{
				if (Pfad != "")
				{
					string directoryName = Path.GetDirectoryName(Pfad);
					if (!Directory.Exists(directoryName))
					{
						return;
					}
					// A null value makes the API remove the key instead of writing it.
					WritePrivateProfileString(Sektion, Schlüssel, null, Pfad);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		public void SektionLöschen(string Sektion)
		{
			try
			{
				if (Pfad != "")
				{
					if (!File.Exists(Pfad))
					{
						return;
					}
					DeletePrivateProfileSection(Sektion, 0, 0, Pfad);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		public static bool SetFilePermission(string filepath)
		{
			try
			{
				FileSecurity fileSecurity = File.GetAccessControl(filepath);
				// Grants Write to the account named Jeder. Any failure, such as a missing file or
				// missing rights, yields false instead of an exception.
				fileSecurity.AddAccessRule(new FileSystemAccessRule("Jeder", FileSystemRights.Write, AccessControlType.Allow));
				File.SetAccessControl(filepath, fileSecurity);
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Fehler beim Setzen der Dateiberechtigungen: " + ex.Message);
				return false;
			}
		}

		public string WertLesen(string Sektion, string Schlüssel, string Standardwert = "", int BufferSize = 1024)
		{
			try
			{
				if (Pfad == "")
				{
					return Standardwert;
				}
				// A null Pfad also ends here, because File.Exists returns false for null.
				if (!File.Exists(Pfad))
				{
					return Standardwert;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			StringBuilder stringBuilder = new StringBuilder(BufferSize);
			// The API returns the number of characters copied. Zero means the key is missing or
			// its value is empty, and both cases give Standardwert.
			if (GetPrivateProfileString(Sektion, Schlüssel, "", stringBuilder, BufferSize, Pfad) == 0)
			{
				return Standardwert;
			}
			return stringBuilder.ToString();
		}

		public void WertSchreiben(string Sektion, string Schlüssel, string Wert)
		{
			try
			{
				if (Pfad != "")
				{
					string directoryName = Path.GetDirectoryName(Pfad);
					if (!Directory.Exists(directoryName))
					{
						return;
					}
					// The returned success flag is ignored, so the write is attempted even if the
					// permission could not be set.
					SetFilePermission(Pfad);
					// A return of 0 from the API means the write failed.
					if (WritePrivateProfileString(Sektion, Schlüssel, Wert, Pfad) == 0)
					{
						LogError("Fehler beim Schreiben in die INI-Datei.");
					}
				}
			}
			catch (Exception ex)
			{
				LogError("Fehler beim Schreiben in die INI-Datei." + ex.Message);
			}
		}
	}
}
