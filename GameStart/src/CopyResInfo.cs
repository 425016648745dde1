/*
 * Hands out one shared instance whose resource folder is Unity's Application.persistentDataPath,
 * read anew on every access.
 */
using UnityEngine;

namespace GameStart
{
	/* 游戏资源所在目录, 补丁目录在其下 */
	public class CopyResInfo
	{
		private static CopyResInfo sInstance = new CopyResInfo();

		public static CopyResInfo Get()
		{
			return sInstance;
		}

		public string ResFolder
		{
			get { return Application.persistentDataPath; }
		}

		public string GetResFolder()
		{
			return ResFolder;
		}
	}
}
