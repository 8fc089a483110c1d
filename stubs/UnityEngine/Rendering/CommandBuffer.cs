// UnityEngine.Rendering.CommandBuffer and CameraEvent: plain stand-ins that record the draws only; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public class CommandBuffer
	{
		public string name { get; set; }

		public readonly List<(Renderer renderer, Material material)> Draws = new List<(Renderer, Material)>();

		internal bool Attached;

		/// <summary>
		/// Only DrawRenderer is recorded; the other commands are dropped, unlike Unity, which
		/// queues them all for the camera.
		/// </summary>
		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
		}

		public void SetRenderTarget(RenderTargetIdentifier rt, int mipLevel, CubemapFace cubemapFace)
		{
		}

		public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor, float depth)
		{
		}

		public void DrawRenderer(Renderer renderer, Material material) => Draws.Add((renderer, material));

		public void SetGlobalTexture(int nameID, RenderTargetIdentifier value)
		{
		}

		public void ReleaseTemporaryRT(int nameID)
		{
		}

		public void Clear() => Draws.Clear();
	}

	public struct RenderTargetIdentifier
	{
		public int nameID;

		public static implicit operator RenderTargetIdentifier(int nameID) => new RenderTargetIdentifier { nameID = nameID };
	}

	public enum CameraEvent
	{
		BeforeDepthTexture,
		AfterDepthTexture,
		AfterEverything = 20
	}
}
