/*
 * A Unity asset listing coefficient entries, each with a price and an ad flag, shown as an Odin
 * table; entries hold no level number.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "CoeffitientConfig", menuName = "CALRIRO/Configs/Coefficient")]
public class CoefficientConfig : ScriptableObject
{
    [TableList]
    public List<LevelCoefficient> Levels;
    
    [Serializable]
    public class LevelCoefficient
    {
        public float m_coefficient;
        public int m_price;
        public bool m_adUpdate;
    }
}
