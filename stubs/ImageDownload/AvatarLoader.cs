// The avatar images' loader and cache on the device: a plain stand-in; an image cached at its path loads as a blank placeholder sprite named after its owner, else as null.
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

public static class AvatarLoader
{
	public enum Avatar
	{
		StaticOriginal
	}

	public enum Size
	{
		Normal
	}

	public static class DictionaryClassify
	{
		public static Task<Sprite> LoadSpriteAsync(Avatar avatar, Size size, string ownerId, string path) =>
			Task.FromResult(File.Exists(path) ? new Sprite { name = ownerId } : null);
	}
}
