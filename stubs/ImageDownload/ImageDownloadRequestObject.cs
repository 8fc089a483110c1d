// A request that downloads an image from a web address (the avatar images): a plain stand-in with no network; it answers a blank placeholder sprite named after its file.
using System;
using UnityEngine;

public class ImageDownloadRequestObject
{
	private readonly string m_fileName;

	public ImageDownloadRequestObject(string url, string fileName)
	{
		m_fileName = fileName;
	}

	public AvatarLoader.Avatar spriteType;

	public string ownerID;

	public Sprite output { get; private set; }

	public void GetResponse(Action<ImageDownloadRequestObject> onResponse)
	{
		output = new Sprite { name = m_fileName };
		onResponse(this);
	}
}
