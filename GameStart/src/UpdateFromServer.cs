/*
 * Brings local patch resources up to date from a server before the game starts. Awake prepares the
 * patch folder and asks VersionSystem for the server's version list. Its callback only sets a
 * flag, and Update then counts which listed versions lack a local zip. Missing versions are
 * downloaded one by one in a coroutine, checked against their listed MD5, saved and extracted into
 * a folder per version. At the end SaveResPositions maps file names to their version folder, a
 * Global object is created, and this object and the loading UI are destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System;
using System.ComponentModel;
using LitJson;
using Ionic.Zip;
using UnityEngine.UI;

/**
 * 1. 服务器返回版本列表
 * 2. 计算应下载的文件及大小
 * 3. 下载并保存文件到本地
 * 4. 计算本地文件的md5值,与服务器返回的版本列表中的md5值比较,符合的继续操作
 * 5. 解压缩,记录解压缩路径
 */

namespace GameStart
{
	public delegate void flagCallback();	
	public class UpdateFromServer : MonoBehaviour 
    {
        public LoadingBar loadingBar;
        public GameObject loading;
        private LoadingTips loadingTips;
        /// <summary>
        /// Set in Awake so Get returns the live instance; it holds the last instance awakened.
        /// </summary>
        private static UpdateFromServer sInstance = null;

		/// <summary>
		/// Filled in OnCheckVersionCallback; the download URL for a version is this root followed
		/// by the version string and ".zip".
		/// </summary>
		public static string sServerUrl = string.Empty;
		public static string mPatchFolder;
		public static Version mServerVersion;
		public static List<Version> mServerVersionList;
		
		// 过程变量
		//服务器版本列表中的需要更新文件数
		private int mNumOfFilesToUpdate;
		//已经更新的文件数
		private int mNumOfFilesUpdated;
		//需要更新文件总大小
		private int mSizeToUpdate;
		//已经更新的大小
		private int mSizeUpdated;
		//标记版本号解决了吗？
		private bool mVersionChecked;
		//版本更新完了吗？
		private bool mResUpdated;
		
		/// <summary>
		/// Maps the last 32 characters of each extracted file's path to the version folder holding
		/// it; SaveResPositions fills it and GetLastestResPath reads it.
		/// </summary>
		private Dictionary<string, string> mResBasePaths;

		void Awake()
		{
            sInstance = this;
			mResBasePaths = new Dictionary<string, string>();


            // loading
            loading = GameObject.Find("Loading");
            loadingBar = loading.transform.FindChild("img_loading_bar").gameObject.GetComponent<LoadingBar>();
            loadingTips = loading.transform.FindChild("label_tips").gameObject.GetComponent<LoadingTips>();
            // All counters are still zero here, so the tip starts as 0/0KB.
            ShowTips(mNumOfFilesUpdated, mNumOfFilesToUpdate, mSizeUpdated, mSizeToUpdate);
            // patch folder
            mPatchFolder = CopyResInfo.Get().ResFolder + "/patch";
			if (!Directory.Exists(mPatchFolder))
			{
				Directory.CreateDirectory(mPatchFolder);
			}
			//获取服务器版本信息
			VersionSystem.getInstance().checkVersion(OnCheckVersionCallback);        
		}

        public static UpdateFromServer Get()
        {
            return sInstance;
        }

		/* 获取服务器版本列表，并获取版本相关信息 
		 */
		void OnCheckVersionCallback(List<Version> list)
		{
			sServerUrl = VersionSystem.getInstance()._ver_web_root;
			mServerVersion = VersionSystem.getInstance()._lastest_version;
			mServerVersionList = VersionSystem.getInstance()._version_list;
			// Only a flag is set here; Update does the work on a later frame.
			mVersionChecked = true;
		}
		
		/**
		 * 真正开始操作
		 */
		void Update()
		{
			if (mVersionChecked)
			{
				// Cleared first so the count and download start once per callback.
				mVersionChecked = false;				
				GetUpdateFileCountAndSize(ref mNumOfFilesToUpdate, ref mSizeToUpdate);
				// When nothing is missing, the update finishes at once and no coroutine starts.
				if (mNumOfFilesToUpdate <= 0)
				{
                    loading.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
					FinishUpdateFromServer();
				}
				else 
				{
                    loading.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
					StartCoroutine(UpdateRes(OnUpdateResCallback));
				}
			}
			
			if (mResUpdated)
			{
				// The coroutine adds one per saved version, so this waits until the count reaches
				// the total, then resets the counter.
				if (mNumOfFilesUpdated >= mNumOfFilesToUpdate)
				{
					mResUpdated = false;
					mNumOfFilesUpdated = 0;
					FinishUpdateFromServer();
				}
			}
		}

		void OnUpdateResCallback()
		{
			mResUpdated = true;
		}

		/**
		 * 更新,检查文件
		 */
		IEnumerator UpdateRes(flagCallback callback)
		{
			if (!Directory.Exists(mPatchFolder))
			{
				Directory.CreateDirectory(mPatchFolder);
			}
			foreach (Version version in mServerVersionList)
			{
				// Skipped here as in GetUpdateFileCountAndSize and SaveResPositions, so all three
				// loops agree on which versions take part.
				if (version.ToString() == "1.0.0.0")
				{
					continue;
				}
				
				string versionFolder = mPatchFolder + "/" + version;
				if (!Directory.Exists(versionFolder))
				{
					Directory.CreateDirectory(versionFolder);
				}
				
				string versionFile = versionFolder + "/" + version + ".zip";
				// An existing zip marks this version as done; it is neither fetched nor unpacked
				// again.
				if (File.Exists(versionFile))
				{
					continue;
				}
				string resUrl = sServerUrl + version + ".zip";
				
				string md5Client = string.Empty;
				byte []resBytes = null;
				//直到服务器返回的md5和客户端计算的文件md5一致。
                while (md5Client != version.getMd5())
                {
                    // The whole archive is fetched again on each pass until the uppercase hex
                    // digest from MD5Sum equals the listed MD5 exactly, as the comparison is
                    // case-sensitive.
                    WWW www = new WWW(resUrl);
                    // Wait for download to complete
                    while (!www.isDone)
                    {
                        // Bytes of the running download are added to the finished total for
                        // display only.
                        int sizeUpdated = mSizeUpdated + www.bytesDownloaded;
                        ShowTips(mNumOfFilesUpdated, mNumOfFilesToUpdate, sizeUpdated, mSizeToUpdate);
                        yield return www;
                        yield return new WaitForSeconds(0.1f);
                    }
                    md5Client = MD5Sum(www.bytes);
                    resBytes = www.bytes;
                    www.Dispose();
                }
				
				// The zip is written only after its digest matches, and its presence is what the
				// skip check above and the counting method rely on.
				FileStream fs = new FileStream(versionFile, FileMode.Create);
				fs.Write(resBytes, 0, resBytes.Length);
				fs.Flush();
				fs.Close();
				
				mNumOfFilesUpdated++;
				mSizeUpdated += resBytes.Length;
                // Percent of the total expected size; e.g. 512 of 2048 bytes gives 25.
                loadingBar.pecent = (float)mSizeUpdated / (float)mSizeToUpdate * 100;
                loadingBar.Draw();
				yield return new WaitForSeconds(0.1f);
                ShowTips(mNumOfFilesUpdated, mNumOfFilesToUpdate, mSizeUpdated, mSizeToUpdate);
				   
                //解压缩
                UnZip(versionFile, versionFolder);				
			}
			
			if (callback != null)
			{
				callback();
			}
		}

        /// <summary>
        /// Only the byte counts are shown, in whole KB by integer division; e.g. 1536000 bytes
        /// shows as 1500.
        /// </summary>
        void ShowTips(int filesUpdated, int filesToUpdate, int sizeUpdated, int sizeToUpdate)
        {
            string msg = string.Format("版本更新:{0}/{1}KB", sizeUpdated / 1024, sizeToUpdate / 1024);
            loadingTips.setShowTips(msg);
        }

        void GetUpdateFileCountAndSize(ref int count, ref int size)
		{
			int num = 0;
			int s = 0;
			
			foreach (Version version in mServerVersionList)
			{
				if (version.ToString() == "1.0.0.0")
				{
					continue;
				}
				string versionFolder = mPatchFolder + "/" + version;
				
				string versionFile = versionFolder + "/" + version + ".zip";
				
				if (Directory.Exists(versionFolder) && File.Exists(versionFile))
				{
				}
				else 
				{
					num++;
					s += version.getLength();
				}
			}
			
			count = num;
			size = s;
		}
		
		public void UnZip(string fileToUnzip, string zipedFolder)
		{
			string baseDir = Path.GetFullPath(zipedFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			ZipFile zip = ZipFile.Read(fileToUnzip);
			foreach (ZipEntry e in zip)
			{
				string target = Path.GetFullPath(Path.Combine(zipedFolder, e.FileName));
				// Entries whose resolved path lies outside the target folder, such as names with
				// "../", are not extracted.
				if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				e.Extract(zipedFolder);
			}
			zip.Dispose();
		}
		
		void FinishUpdateFromServer()
		{
			// Paths are recorded before Global is created.
			SaveResPositions();
			GameObject global = new GameObject("Global");
			// Global is added by its type name through reflection.
			global.AddComponent(System.Type.GetType("GameStart.Global"));
			
			Destroy(this.gameObject);
            if (loading != null)
            {
                Destroy(loading);                
            }
		}

		/**
		 * 计算MD5 
		 */
		public static string MD5Sum(byte[] input)
		{
			MD5 md5 = MD5.Create();
			byte[] hash = md5.ComputeHash(input);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
			{
				// X2 gives two uppercase hex digits per byte, 32 characters for the 16-byte MD5.
				sb.Append(hash[i].ToString("X2"));
			}
			return sb.ToString();
		}

		public Dictionary<string, string> GetResBasePath()
		{
			return mResBasePaths;
		}

		/// <summary>
		/// Files recorded from a patch folder resolve there; any other file falls back to the base
		/// resource folder.
		/// </summary>
		public string GetLastestResPath(string file)
		{
			string dir = string.Empty;
			if (mResBasePaths.ContainsKey(file))
			{
				dir = mResBasePaths[file] + "/";
			} 
			else 
			{
				dir = CopyResInfo.Get().GetResFolder() + "/";
			}
			return dir + file;
		}

		public void SaveResPositions()
		{
			string dataPath = CopyResInfo.Get().GetResFolder();
			string patchPath = dataPath + "/patch";
			if (!Directory.Exists(patchPath))
			{
				return;
			}

			foreach (Version version in mServerVersionList)
			{
				if (version.ToString() == "1.0.0.0")
				{
					continue;
				}
				string versionFolder = mPatchFolder + "/" + version;
				string []array = Directory.GetFiles(versionFolder);

				foreach (string s in array)
				{
					string str = s;
					//去掉zip文件和多余的meta文件
					if (str.Contains(".zip") || str.Contains(".meta"))
					{
						continue;
					}

					//32位md5
					if (str.Length < 32)
					{
						continue;
					}

					// The last 32 characters of the full path become the key; a version later in
					// the list overwrites an earlier one with the same key.
					str = str.Substring(str.Length - 32, 32);
					mResBasePaths[str] = versionFolder;
				}
			}
		}
	}

	public enum DMValue 
	{
		[Description("HasCopyRes")]
		HasCopyRes = 0,
		[Description("ResFolder")]
		ResFolder = 1,
		[Description("Version")]
		Version = 2,
	};
}
