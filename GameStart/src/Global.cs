using UnityEngine;

namespace GameStart
{
	/* 更新完成后由UpdateFromServer按名字添加 */
	public class Global : MonoBehaviour
	{
	}
}
