/*
 * Shows the given message through the Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
	/* 加载提示, 挂在"label_tips"上 */
	public class LoadingTips : MonoBehaviour
	{
		public void setShowTips(string msg)
		{
			GetComponent<Text>().text = msg;
		}
	}
}
