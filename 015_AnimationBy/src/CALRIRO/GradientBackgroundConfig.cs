using System;
using DG.Tweening;
using Il2CppDummyDll;
using Lean.Touch;
using UnityEngine;

namespace CALRIRO
{
	/// <summary>
	/// CreateAssetMenu lets these assets be created from the Assets &gt; Create menu.
	/// </summary>
	[Token(Token = "0x2000149")]
	[CreateAssetMenu]
	public class GradientBackgroundConfig : ScriptableObject
	{
		[FieldOffset(Offset = "0xC")]
		[Token(Token = "0x4000760")]
		[SerializeField]
		public Gradient Gradient;
		[FieldOffset(Offset = "0x10")]
		[Token(Token = "0x4000761")]
		public GradientType GradientType;
		[FieldOffset(Offset = "0x14")]
		[Token(Token = "0x4000762")]
		public bool InvertDirection;
		/// <summary>
		/// Range only limits the Inspector slider to 0..1; values assigned from code are not
		/// clamped, and the same holds for RadialOriginY.
		/// </summary>
		[FieldOffset(Offset = "0x18")]
		[Token(Token = "0x4000763")]
		[Range(0f, 1f)]
		public float RadialOriginX;
		[FieldOffset(Offset = "0x1C")]
		[Range(0f, 1f)]
		[Token(Token = "0x4000764")]
		public float RadialOriginY;
		[FieldOffset(Offset = "0x20")]
		[Token(Token = "0x4000765")]
		public bool UseBakedRenderTexture;
		[FieldOffset(Offset = "0x24")]
		[Token(Token = "0x4000766")]
		[SerializeField]
		public Material BackgroundGradientMaterial;
		[SerializeField]
		[FieldOffset(Offset = "0x28")]
		[Token(Token = "0x4000767")]
		public Material BackgroundRenderBakedTextureMaterial;
	}

	/// <summary>
	/// Unity stores enum fields by their integer value, so reordering or inserting members changes
	/// what existing assets load as; an unset field reads as Horizontal (0).
	/// </summary>
	[Token(Token = "0x2000147")]
	public enum GradientType
	{
		[Token(Token = "0x400073E")]
		Horizontal,
		[Token(Token = "0x400073F")]
		Vertical,
		[Token(Token = "0x4000740")]
		Radial,
		[Token(Token = "0x4000741")]
		RadialAspectFitWidth,
		[Token(Token = "0x4000742")]
		RadialAspectFitHeight
	}
}

namespace MatchCables
{
	[Token(Token = "0x200011C")]
	[Serializable]
	public struct PlugSettings
	{
		[Token(Token = "0x40006B4")]
		[FieldOffset(Offset = "0x0")]
		public float movementSpeed;
		[FieldOffset(Offset = "0x4")]
		[Token(Token = "0x40006B5")]
		public float plugSpeed;
		[Token(Token = "0x40006B6")]
		[FieldOffset(Offset = "0x8")]
		public float unplugSpeed;
		[FieldOffset(Offset = "0xC")]
		[Token(Token = "0x40006B7")]
		public Vector3 unplugOffset;
	}

	[Token(Token = "0x200011D")]
	[Serializable]
	public struct SlotMagnetizationSettings
	{
		[Token(Token = "0x40006B8")]
		[FieldOffset(Offset = "0x0")]
		public float radius;
		[Token(Token = "0x40006B9")]
		[FieldOffset(Offset = "0x4")]
		public float speed;
	}
}

namespace Mechanics.ConnectAPlug.FixedPlugs
{
	[Token(Token = "0x2000134")]
	[Serializable]
	public struct PlugDragSettings
	{
		/// <summary>
		/// A LayerMask holds one bit per layer; the default of 0 selects no layer at all.
		/// </summary>
		[Token(Token = "0x400070B")]
		[FieldOffset(Offset = "0x0")]
		public LayerMask layerMask;
		[FieldOffset(Offset = "0x4")]
		[Token(Token = "0x400070C")]
		public float speed;
		[FieldOffset(Offset = "0x8")]
		[Token(Token = "0x400070D")]
		public float backRotationSpeed;
		[FieldOffset(Offset = "0xC")]
		[Token(Token = "0x400070E")]
		public float upMultiple;
	}

	[Token(Token = "0x2000135")]
	[Serializable]
	public struct PlugInsertSettings
	{
		[Token(Token = "0x400070F")]
		[FieldOffset(Offset = "0x0")]
		public float animTime;
		[Token(Token = "0x4000710")]
		[FieldOffset(Offset = "0x4")]
		public float timeToResetEnabled;
	}
}

namespace Microsoft.AppCenter.Unity
{
	[Token(Token = "0x200027A")]
	public enum LogLevel
	{
		/// <summary>
		/// Numbering starts at 2 and each following member counts up by one, so Debug is 3, Info 4,
		/// Warn 5, Error 6, Assert 7 and None 8; 0 and 1 have no name, and inserting a member
		/// shifts every later value.
		/// </summary>
		[Token(Token = "0x4000ADF")]
		Verbose = 2,
		[Token(Token = "0x4000AE0")]
		Debug,
		[Token(Token = "0x4000AE1")]
		Info,
		[Token(Token = "0x4000AE2")]
		Warn,
		[Token(Token = "0x4000AE3")]
		Error,
		[Token(Token = "0x4000AE4")]
		Assert,
		[Token(Token = "0x4000AE5")]
		None
	}

	[Token(Token = "0x200027B")]
	public enum StartupType
	{
		[Token(Token = "0x4000AE7")]
		AppCenter,
		[Token(Token = "0x4000AE8")]
		OneCollector,
		[Token(Token = "0x4000AE9")]
		Both,
		[Token(Token = "0x4000AEA")]
		NoSecret,
		[Token(Token = "0x4000AEB")]
		Skip
	}
}

namespace RemoveScreenProtector
{
	[Token(Token = "0x200010E")]
	public interface IFingerEvents
	{
		[Token(Token = "0x60007D0")]
		void OnFingerDown(LeanFinger finger);
		[Token(Token = "0x60007D1")]
		void OnFingerSet(LeanFinger finger);
		[Token(Token = "0x60007D2")]
		void OnFingerUp(LeanFinger finger);
	}

	[Token(Token = "0x200010F")]
	public interface IScreenProtectorState
	{
		[Token(Token = "0x170000DA")]
		ScreenProtector ScreenProtector
		{
			[Token(Token = "0x60007D3")]
			get;
		}
	}

	[Token(Token = "0x2000110")]
	public interface ITickable
	{
		[Token(Token = "0x60007D4")]
		void Tick();
	}

	[Token(Token = "0x2000112")]
	[Serializable]
	public struct ScreenProtectorRemoveSettings
	{
		[Token(Token = "0x400068C")]
		[FieldOffset(Offset = "0x0")]
		public float removeFactor;
		[Token(Token = "0x400068D")]
		[FieldOffset(Offset = "0x4")]
		public float autoRemoveValue;
		[FieldOffset(Offset = "0x8")]
		[Token(Token = "0x400068E")]
		public float animationSpeed;
	}

	[Token(Token = "0x2000113")]
	[Serializable]
	public struct ScreenProtectorRemovedSettings
	{
		[Token(Token = "0x400068F")]
		[FieldOffset(Offset = "0x0")]
		public float yOffset;
		[FieldOffset(Offset = "0x4")]
		[Token(Token = "0x4000690")]
		public float speed;
		[Token(Token = "0x4000691")]
		[FieldOffset(Offset = "0x8")]
		public Ease ease;
	}
}

namespace TapticPlugin
{
	/// <summary>
	/// Stored by integer value like the other enums here, so keep the member order; an unset field
	/// reads as Light.
	/// </summary>
	[Token(Token = "0x20000F1")]
	public enum ImpactFeedback
	{
		[Token(Token = "0x40005FA")]
		Light,
		[Token(Token = "0x40005FB")]
		Medium,
		[Token(Token = "0x40005FC")]
		Heavy
	}

	[Token(Token = "0x20000F0")]
	public enum NotificationFeedback
	{
		[Token(Token = "0x40005F6")]
		Success,
		[Token(Token = "0x40005F7")]
		Warning,
		[Token(Token = "0x40005F8")]
		Error
	}
}

namespace Valve
{
	/// <summary>
	/// An unset Direction reads as CW (0); members are stored by integer value, so keep the order.
	/// </summary>
	[Token(Token = "0x200010A")]
	public enum Direction
	{
		[Token(Token = "0x400066D")]
		CW,
		[Token(Token = "0x400066E")]
		CCW
	}
}

/// <summary>
/// RequireComponent adds a ParticleSystem when this component is added and blocks removing that
/// ParticleSystem while this one stays on the object.
/// </summary>
[Token(Token = "0x200001E")]
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
}

[Token(Token = "0x2000024")]
public class CFX_ShurikenThreadFix : MonoBehaviour
{
}

[Token(Token = "0x200003C")]
public class ObiActorTeleport : MonoBehaviour
{
}
