/*
 * Six static read-only hashes are computed from animator parameter names when the class is first
 * used, so Animator setters can take an int rather than hashing a name string each call.
 */
using UnityEngine;

public static class CharacterAnimatorParameters
{
	public static readonly int idle_animation_index = Animator.StringToHash("idle_animation_index");
	public static readonly int is_cashbox = Animator.StringToHash("is_cashbox");
	public static readonly int walk_animation_speed = Animator.StringToHash("walk_animation_speed");
	public static readonly int walk_animation_multiplier = Animator.StringToHash("walk_animation_multiplier");
	public static readonly int is_walk = Animator.StringToHash("is_walk");
	public static readonly int is_pending = Animator.StringToHash("is_pending");
}
