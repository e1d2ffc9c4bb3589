/*
 * Declares one parameterless OnLocalize method for windows to implement.
 */
namespace MELSALIO.Classes.Localization
{
	public interface ILocalizeWindow
	{
	    void OnLocalize();
	}
}
