/*
 * Loads the server's version list on a background task and keeps it in shared singleton fields.
 * checkVersion reads the list, builds a Version from each JSON item and sorts them oldest first.
 * It then stores the list, the newest version and the web root, and runs the callback on that
 * worker thread, not the caller's.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;

namespace GameStart
{
	/* 获取服务器版本列表: [{"version": "1.0.0.1", "md5": "<zip的md5>", "length": <zip的字节数>}, ...]
	 * 各版本的zip(<version>.zip)与列表在同一目录
	 */
	public class VersionSystem
	{
		private static VersionSystem sInstance = new VersionSystem();

		public string _ver_url;
		public string _ver_web_root;
		public Version _lastest_version;
		public List<Version> _version_list;

		public static VersionSystem getInstance()
		{
			return sInstance;
		}

		public void checkVersion(Action<List<Version>> callback)
		{
			Task.Run(delegate
			{
				// Reading bytes waits for the download to end and gives an empty array if it
				// failed.
				JsonData json = JsonMapper.ToObject(Encoding.UTF8.GetString(new WWW(_ver_url).bytes));
				List<Version> list = new List<Version>();
				for (int i = 0; i < json.Count; i++)
				{
					Version version = new Version((string)json[i]["version"]);
					version.setMD5((string)json[i]["md5"]);
					version.setLength((int)json[i]["length"]);
					list.Add(version);
				}
				//旧版本在前, 新版本的文件覆盖旧版本的
				list.Sort(delegate(Version a, Version b) { return a.isOlderThan(b) ? -1 : (b.isOlderThan(a) ? 1 : 0); });
				_version_list = list;
				_lastest_version = list[list.Count - 1];
				// Keeps the URL up to and including its last slash, so "a/b/version.json" gives
				// "a/b/", where each version's zip is found.
				_ver_web_root = _ver_url.Substring(0, _ver_url.LastIndexOf('/') + 1);
				callback(list);
			});
		}
	}
}
