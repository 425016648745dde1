/*
 * Draw turns pecent, on a 0 to 100 scale, into the Image's fill, so 50 gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
	/* 加载进度条, 挂在"img_loading_bar"上 */
	public class LoadingBar : MonoBehaviour
	{
		public float pecent;

		public void Draw()
		{
			GetComponent<Image>().fillAmount = pecent / 100;
		}
	}
}
