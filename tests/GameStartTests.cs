/*
 * Tests the start-up update end to end, plus Version and MD5Sum. PatchUpdate writes version zips
 * and a JSON list to a temp server folder and runs the host on its file URL. Start then checks
 * where each resource resolves and that the loading UI gives way to Global.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace GameStart.Tests
{
	public class GameStartTests
	{
		/// <summary>
		/// Three fixed 32-character names, used as zip entries and resource keys.
		/// </summary>
		const string A = "0123456789abcdef0123456789abcdef", B = "fedcba9876543210fedcba9876543210", C = "00112233445566778899aabbccddeeff";

		static string Zip(string folder, string version, params string[] entries)
		{
			string file = Path.Combine(folder, version + ".zip");
			using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
			{
				foreach (string entry in entries)
				{
					using (StreamWriter w = new StreamWriter(zip.CreateEntry(entry).Open()))
					{
						w.Write(version);
					}
				}
			}
			byte[] bytes = File.ReadAllBytes(file);
			return "{\"version\": \"" + version + "\", \"md5\": \"" + UpdateFromServer.MD5Sum(bytes) + "\", \"length\": " + bytes.Length + "}";
		}

		static void Start(string url, string res)
		{
			// Fails unless the host program finishes within 30 seconds.
			Assert.True(Task.Run(delegate { GameStartHost.Program.Main(new string[] { url, res }); }).Wait(TimeSpan.FromSeconds(30)));
			UpdateFromServer updater = UpdateFromServer.Get();
			Assert.Equal(res + "/patch/1.0.0.2/" + A, updater.GetLastestResPath(A));
			Assert.Equal(res + "/patch/1.0.0.1/" + B, updater.GetLastestResPath(B));
			Assert.Equal(res + "/" + C, updater.GetLastestResPath(C));
			Assert.Equal(2, updater.GetResBasePath().Count);
			Assert.Null(GameObject.Find("Loading"));
			Assert.NotNull(GameObject.Find("Global").GetComponent<Global>());
		}

		[Fact]
		public void PatchUpdate()
		{
			string root = Directory.CreateTempSubdirectory().FullName;
			string server = Directory.CreateDirectory(Path.Combine(root, "server")).FullName;
			string res = Directory.CreateDirectory(Path.Combine(root, "res")).FullName;
			// 新版本在列表前面, 以检验排序
			string list = "[" + Zip(server, "1.0.0.2", A) + ", {\"version\": \"1.0.0.0\", \"md5\": \"\", \"length\": 0}, "
				+ Zip(server, "1.0.0.1", A, B, B + ".meta", "../x") + "]";
			File.WriteAllText(Path.Combine(server, "version.json"), list);
			string url = new Uri(server).AbsoluteUri + "/version.json";

			Start(url, res);
			Assert.True(File.Exists(res + "/patch/1.0.0.1/1.0.0.1.zip"));
			Assert.Equal("1.0.0.2", File.ReadAllText(res + "/patch/1.0.0.2/" + A));
			Assert.False(File.Exists(res + "/patch/x"));

			// With both zips gone from the server, a second run must still reach the same paths
			// from what the first left under res.
			File.Delete(Path.Combine(server, "1.0.0.1.zip"));
			File.Delete(Path.Combine(server, "1.0.0.2.zip"));
			Start(url, res);
		}

		[Fact]
		public void VersionToString()
		{
			// A trailing zero fifth part is dropped; a non-numeric part throws FormatException.
			Assert.Equal("1.2.3.4", new Version("1.2.3.4.0").ToString());
			Assert.Equal("1.2.3.4.5", new Version("1.2.3.4.5").ToString());
			Assert.Throws<FormatException>(delegate { new Version("1.0.x.0"); });
		}

		[Fact]
		public void VersionIsOlderAtEachPlace()
		{
			string[] newer = { "2.1.1.1.1", "1.2.1.1.1", "1.1.2.1.1", "1.1.1.2.1", "1.1.1.1.2" };
			Version v = new Version("1.1.1.1.1");
			foreach (string n in newer)
			{
				Assert.True(v.isOlderThan(new Version(n)));
				Assert.False(new Version(n).isOlderThan(v));
				Assert.False(v.isEqual(new Version(n)));
			}
			Assert.False(v.isOlderThan(v));
			Assert.True(v.isEqual(new Version("1.1.1.1.1")));
		}

		[Fact]
		public void MD5SumIsUpperCaseHex()
		{
			Assert.Equal("900150983CD24FB0D6963F7D28E17F72", UpdateFromServer.MD5Sum(Encoding.ASCII.GetBytes("abc")));
		}
	}
}
