/*
 * Runs the start-up update without the Unity player. It takes the version list URL and resource
 * folder from the arguments, builds the loading canvas with its bar and tips, then adds
 * UpdateFromServer and steps a frame every 10 ms until that object is gone. Last it prints each
 * resource key with its newest path.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using GameStart;

namespace GameStartHost
{
	/* 代替Unity做宿主: 搭好启动场景, 逐帧运行, 直到UpdateFromServer结束, 再打印每个资源的路径
	 * 参数: <版本列表URL> <资源目录>
	 */
	public class Program
	{
		public static void Main(string[] args)
		{
			// Set first because AddComponent runs Awake at once, so these are in place before any
			// Awake runs.
			Application.persistentDataPath = args[1];
			VersionSystem.getInstance()._ver_url = args[0];

			GameObject loading = new GameObject("Loading");
			loading.AddComponent(typeof(Canvas));
			GameObject bar = new GameObject("img_loading_bar");
			bar.transform.parent = loading.transform;
			bar.AddComponent(typeof(Image));
			bar.AddComponent(typeof(LoadingBar));
			GameObject tips = new GameObject("label_tips");
			tips.transform.parent = loading.transform;
			tips.AddComponent(typeof(Text));
			tips.AddComponent(typeof(LoadingTips));

			// FinishUpdateFromServer销毁UpdateFromServer所在的对象
			new GameObject("UpdateFromServer").AddComponent(typeof(UpdateFromServer));
			while (GameObject.Find("UpdateFromServer") != null)
			{
				MonoBehaviour.RunFrame();
				Thread.Sleep(10);
			}

			foreach (string key in UpdateFromServer.Get().GetResBasePath().Keys)
			{
				Console.WriteLine(key + " " + UpdateFromServer.Get().GetLastestResPath(key));
			}
		}
	}
}
