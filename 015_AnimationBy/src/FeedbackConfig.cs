/*
 * A settings asset for one kind of feedback: its particle prefab, sound name, localization keys,
 * text color, static-text flag and feedback type, with a helper that translates one random key.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Configs/FeedbackConfig")]
public class FeedbackConfig : ScriptableObject
{
    [SerializeField]
    private ParticleSystem m_particleSystem = null;

    [SerializeField] 
    private string m_soundEffect = default;

    [SerializeField]
    private List<string> m_feedbackTexts = new List<string>();

    [SerializeField]
    private Color m_textColor = default;

    [SerializeField]
    private bool _isTextStatic = default;

    [SerializeField]
    private FeedbackType m_feedbackType;

    public List<string> FeedbackTexts => m_feedbackTexts;

    public ParticleSystem ParticleSystem => m_particleSystem;

    public string SoundEffect => m_soundEffect;

    public bool IsTextStatic => _isTextStatic;

    public FeedbackType FeedbackType => m_feedbackType;

    public string GetRandomFeedback()
    {
        // The integer Random.Range leaves out its upper bound, so every key can be picked. An
        // empty list still asks for index 0 and throws.
        return I2.Loc.LocalizationManager.GetTranslation(FeedbackTexts[Random.Range(0, FeedbackTexts.Count)]);
    }

    public Color GetTextColor()
    {
        return m_textColor;
    }
}
