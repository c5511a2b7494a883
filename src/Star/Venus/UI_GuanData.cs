/*
 * Empty data type passed to the fish panel on open.
 */
using QFramework;

namespace Star.Venus
{
	public class UI_GuanData : UIPanelData
	{
	}
}
