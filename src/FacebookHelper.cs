using System;
using System.Collections;
using Facebook.Unity;

/// <summary>
/// Coroutines over the Facebook SDK.
/// </summary>
public static class FacebookHelper {

	/// <summary>
	/// Waits, frame by frame, until the login has completed, then runs onLogged.
	/// </summary>
	public static IEnumerator FBLogged (Action onLogged) {
		while (!FB.IsLoggedIn) {
			yield return null;
		}
		onLogged();
	}
}
