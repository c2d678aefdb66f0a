namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define an interface for switchable tab (AgentDetailTabView).
	/// </summary>
	public interface ISwitchableTab
	{
		/// <summary>
		/// Call when an reload action ask the view to change the current tab to specified position.
		/// </summary>
		/// <param name="position">Position of the tab to activate.</param>
		void SetCurrentTab(int position, ScreenKey screenId, object parameter = null);
		/// <summary>
		/// Overload with no screen key or parameter; it only changes the selected tab.
		/// </summary>
		void SetCurrentTab(int position);
	}
}
