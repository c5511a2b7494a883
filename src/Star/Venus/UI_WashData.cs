/*
 * An empty panel data type; UI_Wash accepts it in OnInit and creates one when none is given.
 */
using QFramework;

namespace Star.Venus
{
	public class UI_WashData : UIPanelData
	{
	}
}
