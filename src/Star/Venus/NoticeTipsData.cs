/*
 * Parameters for the notice popup; type defaults to -1, which OnInit logs as an error.
 */
using QFramework;

namespace Star.Venus
{
	public class NoticeTipsData : UIPanelData
	{
		public string title;//标题
		public string content;//内容
		public AbstractCommand okCommand;//ok按钮命令
		public AbstractCommand yesCommand;//yes按钮命令
		public AbstractCommand noCommand;//no按钮命令
		public int type = -1;//弹板类型（[0]代表单选模式，[1]代表多选模式）
	}
}
