/*
 * Static helpers that build a local file path and read text assets bundled with the app. The asset
 * readers open the named asset and either return its lines sorted or deserialize it as a JSON
 * list. The two lookups by country return the first entry whose name contains the given text, or
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;
using HealthBooking.Droid.Models;
using Newtonsoft.Json;

namespace HealthBooking.Droid.Support.Utils
{
	public static class FileAccessUtils
	{
		public static string GetLocalFilePath(string filename)
		{
			string docFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			// The folder sits beside the Personal folder, through "..", under Library/Databases;
			// only the folder is created, never the file.
			string libFolder = Path.Combine(docFolder, "..", "Library", "Databases");

			if (!Directory.Exists(libFolder))
			{
				Directory.CreateDirectory(libFolder);
			}

			return Path.Combine(libFolder, filename);
		}

		public static List<string> GetListFromFile(AssetManager assets, string filename)
		{
			List<string> items = new List<string>();

			using (StreamReader sr = new StreamReader(assets.Open(filename)))
			{
				string input;
				while ((input = sr.ReadLine()) != null)
				{
					items.Add(input);
				}
			}
			// Ordinal comparison sorts by character code and is case-sensitive, so "Zambia" comes
			// before "argentina".
			items.Sort((x, y) => String.Compare(x, y, StringComparison.Ordinal));
			return items;
		}

		public static List<CountryInfo> GetCountriesFromJson(AssetManager assets, string filename)
		{
			string input;
			using (StreamReader sr = new StreamReader(assets.Open(filename)))
			{
				input = sr.ReadToEnd();
			}

			return JsonConvert.DeserializeObject<List<CountryInfo>>(input);
		}

		public static EmergencyData GetEmergencyCodeFromJson(AssetManager assets, string filename, string country)
		{
			string input;
			using (StreamReader sr = new StreamReader(assets.Open(filename)))
			{
				input = sr.ReadToEnd();
			}
			var res = JsonConvert.DeserializeObject<List<EmergencyData>>(input);

			// A null country returns null without a scan; otherwise the first entry in file order
			// whose name contains the text wins, so "Guinea" returns whichever of "Equatorial
			// Guinea" or "Guinea-Bissau" appears first, and no match gives null.
			if (country != null)
			{
				foreach (var item in res)
				{
					if (item.name.Contains(country))
					{
						return item;
					}
				}
			}
			return null;
		}

		public static string GetDialCodeFromJson(AssetManager assets, string filename, string country)
		{
			string input;
			using (StreamReader sr = new StreamReader(assets.Open(filename)))
			{
				input = sr.ReadToEnd();
			}
			// The same list and matching rules as the lookup above, but only the matching entry's
			// dial_code is returned.
			var res = JsonConvert.DeserializeObject<List<EmergencyData>>(input);

			if (country != null)
			{
				foreach (var item in res)
				{
					if (item.name.Contains(country))
					{
						return item.dial_code;
					}
				}
			}
			return null;
		}
	}
}
