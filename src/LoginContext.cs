/// <summary>
/// The login screen's state. LogoMain names its menu (LOGIN_MENU = LoginContext.LoginMenu) and
/// uses nothing of it, so both stay empty.
/// </summary>
public class LoginContext
{
	public enum LoginMenu
	{
	}
}
