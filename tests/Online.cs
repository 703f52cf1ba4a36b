using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// The hub's LorbeTo against the game-server stand-in.
	public abstract class Online : Hub
	{
		protected LorbeTo.LorbeTo lt { get { return UnityHost.Named("LorbeTo").GetComponent<LorbeTo.LorbeTo>(); } }
		protected string PlayerFile { get { return Path.Combine(dataPath, "playerInfo.dat"); } }

		/// Fills the register form and sends it; a new user is logged in after.
		protected void Register(string user, string password)
		{
			lt.usernameInput.text = user;
			lt.passwordInput.text = password;
			lt.emailInput.text = user + "@example.org";
			lt.mobileNumber.text = "09120000000";
			lt.onRegisterUser();
			UnityHost.Settle();
		}

		protected void Login2(string user, string password)
		{
			lt.logeUsernameInput.text = user;
			lt.LogePasswordInput.text = password;
			lt.onLogin2();
			UnityHost.Settle();
		}
	}
}
