/*
 * Tests for INIDatei's reading, writing and deleting of values, sections and the whole file. Each
 * test writes into a fresh temp folder and reads back through WertLesen, which returns the given
 * default whenever nothing usable is found.
 */
using System;
using System.IO;
using Xunit;

namespace TelnoVik.Tests
{
	public class INIDateiTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets its own folder and file.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "TelnoVik.Tests." + Guid.NewGuid().ToString("N"));

		private readonly INIDatei ini = new INIDatei();

		public INIDateiTests()
		{
			Directory.CreateDirectory(folder);
			// Pfad must be set before any read or write; the file itself does not exist yet.
			ini.Pfad = Path.Combine(folder, "Einstellungen.ini");
		}

		public void Dispose()
		{
			// Deletes recursively, so the ini file and anything else written there are removed
			// too.
			Directory.Delete(folder, true);
		}

		[Fact]
		public void WertSchreiben_WritesAndOverwrites_WertLesen_ReadsBack()
		{
			ini.WertSchreiben("Allgemein", "Name", "Meier");
			// A second write to the same key replaces the value instead of adding a line.
			ini.WertSchreiben("Allgemein", "Name", "Müller");
			ini.WertSchreiben("Fenster", "Breite", "800");
			Assert.Equal("Müller", ini.WertLesen("Allgemein", "Name", "x"));
			Assert.Equal("800", ini.WertLesen("Fenster", "Breite", "x"));
			// The file on disk is checked for the plain key=value line.
			Assert.Contains("Name=Müller", File.ReadAllText(ini.Pfad));
		}

		[Fact]
		public void WertLesen_GivesStandardwert_ForMissingKeyEmptyValueMissingFileAndEmptyPfad()
		{
			Assert.Equal("x", ini.WertLesen("Allgemein", "Name", "x"));
			// A key written with an empty value reads back as the default, just like a missing
			// key.
			ini.WertSchreiben("Allgemein", "Leer", "");
			Assert.Equal("x", ini.WertLesen("Allgemein", "Name", "x"));
			Assert.Equal("x", ini.WertLesen("Allgemein", "Leer", "x"));
			// With an empty Pfad, WertLesen still returns the default.
			ini.Pfad = "";
			Assert.Equal("x", ini.WertLesen("Allgemein", "Leer", "x"));
		}

		[Fact]
		public void WertSchreiben_IntoAMissingFolder_CreatesNothing()
		{
			ini.Pfad = Path.Combine(folder, "fehlt", "Einstellungen.ini");
			ini.WertSchreiben("Allgemein", "Name", "Müller");
			// The write silently does nothing: the missing folder is not created.
			Assert.False(Directory.Exists(Path.GetDirectoryName(ini.Pfad)));
		}

		[Fact]
		public void SchlüsselLöschen_RemovesTheKeyAndKeepsTheOther()
		{
			ini.WertSchreiben("Allgemein", "Name", "Müller");
			ini.WertSchreiben("Allgemein", "Ort", "Kiel");
			ini.SchlüsselLöschen("Allgemein", "Name");
			Assert.Equal("x", ini.WertLesen("Allgemein", "Name", "x"));
			Assert.Equal("Kiel", ini.WertLesen("Allgemein", "Ort", "x"));
		}

		[Fact]
		public void SektionLöschen_RemovesTheSectionAndKeepsTheOther()
		{
			ini.WertSchreiben("Allgemein", "Name", "Müller");
			ini.WertSchreiben("Fenster", "Breite", "800");
			ini.SektionLöschen("Fenster");
			Assert.Equal("x", ini.WertLesen("Fenster", "Breite", "x"));
			Assert.Equal("Müller", ini.WertLesen("Allgemein", "Name", "x"));
			// The section header itself is gone from the file, not only its keys.
			Assert.DoesNotContain("[Fenster]", File.ReadAllText(ini.Pfad));
		}

		[Fact]
		public void DateiLöschen_RemovesTheFile()
		{
			ini.WertSchreiben("Allgemein", "Name", "Müller");
			ini.DateiLöschen();
			Assert.False(File.Exists(ini.Pfad));
		}
	}
}
