using UnityEngine;
 
 
 /// <summary>
 /// Static readonly fields with no initializer, so each holds 0 as an int.
 /// </summary>
 public static class ShaderFields
 {
     public static readonly int GAMMA_POWER;
 
     public static readonly int GAMMA_COEFF;
 
     public static readonly int COLOR;
 
     public static readonly int RIM_COLOR;
 
     public static readonly int PRECOMPOSE_TEX;
 }
