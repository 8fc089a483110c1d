using UnityEngine;
 
 
 /// <summary>
 /// Shader property IDs, each looked up once from its property name.
 /// </summary>
 public static class ShaderFields
 {
     public static readonly int GAMMA_POWER = Shader.PropertyToID("_GammaPower");
 
     public static readonly int GAMMA_COEFF = Shader.PropertyToID("_GammaCoeff");
 
     public static readonly int COLOR = Shader.PropertyToID("_Color");
 
     public static readonly int RIM_COLOR = Shader.PropertyToID("_RimColor");
 
     public static readonly int PRECOMPOSE_TEX = Shader.PropertyToID("_PrecomposeTex");
 }
