// Datos del usuario de Facebook, cuando entro con Facebook.
public class FacebookManager {
	public static SignInUser me;
}
