using System;
using System.Globalization;
using Model.User;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
	/// <summary>
	/// Starts the game as the player does: loads the start scene, then runs the player loop for the given
	/// seconds of game time (10 by default) and quits.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
			Boot();
			var user = Object.FindObjectOfType<SceneContext>().Container.Resolve<User>();
			Object.FindObjectOfType<LoadingController>().OnLoadCompleteEvent += () => Debug.Log($"Modules loaded; user {user.Name}");
			EngineHost.RunFor(seconds);
			Application.Quit();
		}

		/// <summary>
		/// A fresh player: the engine's state is reset, the scenes registered and the start scene loaded;
		/// its scripts start with the first frame.
		/// </summary>
		public static void Boot()
		{
			EngineHost.Reset();
			StartScene.Register();
			EngineHost.LoadSceneNow(StartScene.Name);
		}
	}
}
