/*
 * Shows gameplay feedback over the scene: it scales and places an animated panel on the canvas at
 * a target's screen position and triggers its show animation. For positive or negative feedback it
 * also moves and plays that config's particle instance, plays its sound and sets a random
 * localized line of text. The particle instances are created in Start, so ShowFeedback needs Start
 * to have run first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class FeedbackView : MonoBehaviour
{
    private static readonly int OnShow = Animator.StringToHash("OnShow");

    [SerializeField, Header("Common")]
    private RectTransform m_canvas = null;

    [SerializeField]
    private Camera m_sceneCamera = null;

    [SerializeField]
    private RectTransform m_feedbackParent = null;

    [SerializeField]
    private TextMeshProUGUI m_feedbackText = null;

    [SerializeField]
    private Animator m_feedbackAnimator = null;

    [SerializeField]
    private float m_viewMultiple = 0.5f;

    [SerializeField, Header("Positive Feedbacks")]
    private FeedbackConfig m_positiveFeedback = null;

    [SerializeField]
    private FeedbackConfig m_negativeFeedback = null;
    
    /// <summary>
    /// Instances of the configs' particle prefabs, parented to this object, made once and reused
    /// for every feedback.
    /// </summary>
    private ParticleSystem m_positiveParticle;

    private ParticleSystem m_negativeParticle;

    [Inject] private AudioManager m_audioManager;

    void Start()
    {
        InitParticles();
    }

    /// <summary>The gameplay feedback is off while the coins bar's scene plays.</summary>
    public void DisableGameplayFeedback() => m_feedbackParent.gameObject.SetActive(false);

    public void EnableGameplayFeedback() => m_feedbackParent.gameObject.SetActive(true);

    /// <summary>A module's own feedback shows at the feedback itself.</summary>
    public void ShowPositiveFeedback() => ShowFeedback(transform, FeedbackType.Positive);

    public void ShowNegativeFeedback() => ShowFeedback(transform, FeedbackType.Negative);

    public void ShowNeutralFeedback() => ShowFeedback(transform, FeedbackType.Neutral);

    public void ShowFeedback(Transform target, FeedbackType feedbackType)
    {
        PlayAnimationOnTarget(target);

        switch (feedbackType)
        {
            case FeedbackType.Positive:
                PlayParticle(m_positiveFeedback, target);
                break;
            case FeedbackType.Negative:
                PlayParticle(m_negativeFeedback, target);
                break;
            // Random, Neutral and any other type get only the panel animation, with no particle,
            // sound or text change.
            case FeedbackType.Random:
                break;
            default:

                break;
        }
    }

    private void PlayAnimationOnTarget(Transform target)
    {
        var scale = target.transform.localScale;
        // The Y scale is the X scale times height over width. For example, on a 1080x1920 screen
        // with scale.x = 1, scaleY is about 1.78, and the 0.5 multiplier gives (0.5, 0.89).
        float aspectRatio = (float)Screen.height / Screen.width;
        float scaleY = scale.x * aspectRatio;

        var v2scale = new Vector2(scale.x, scaleY);

        v2scale *= m_viewMultiple;

        m_feedbackParent.transform.localScale = v2scale.ToV3X();
        var pos = GetCanvasPosition(target.position);
        // The clamp only picks the direction and leaves pos unchanged. A y below -45 moves the
        // panel 20 up, otherwise it moves 20 down. For example, pos.y = -100 clamps to -65 and
        // becomes -80.
        var add = Mathf.Clamp(pos.y, -65, 150);

        if (add <= -45)
        {
            var translation = new Vector2(0, 20);
            pos.x += translation.x;
            pos.y += translation.y;
        }
        else
        {
            var translation = new Vector2(0, -20);
            pos.x += translation.x;
            pos.y += translation.y;
        }

        m_feedbackParent.anchoredPosition = pos;
        m_feedbackAnimator.SetTrigger(OnShow);
    }

    private void PlayParticle(FeedbackConfig config, Transform target)
    {
        // Any config other than the positive one plays the negative particle.
        var particle = config == m_positiveFeedback ? m_positiveParticle : m_negativeParticle;
        particle.transform.position = target.transform.position;
        particle.Play();
        m_audioManager?.TryPlaySound(config.SoundEffect);

        string tempText = config.GetRandomFeedback();

        // Placeholders get random integers: UseCount becomes 3 to 9 and StreakCount becomes 7 to
        // 29, because the upper bound is excluded.
        if (!config.IsTextStatic)
            tempText = tempText
                .Replace("UseCount", Random.Range(3, 10).ToString())
                .Replace("StreakCount", Random.Range(7, 30).ToString());

        m_feedbackText.text = tempText;
        m_feedbackText.color = config.GetTextColor();
    }

    private void InitParticles()
    {
        m_positiveParticle =
            Instantiate(m_positiveFeedback.ParticleSystem, transform, false) as ParticleSystem;
        m_negativeParticle =
            Instantiate(m_negativeFeedback.ParticleSystem, transform, false) as ParticleSystem;
    }

    private Vector2 GetCanvasPosition(Vector3 position)
    {
        Vector2 screenVec = m_sceneCamera.WorldToScreenPoint(position);

        var retPos = new Vector2(
            screenVec.x,
            screenVec.y);

        // Moves the origin to the screen center, with integer halving. For example, on 1080x1920
        // the screen point (540, 1200) becomes (0, 240), which the 0.5 multiplier turns into (0,
        // 120).
        retPos.x -= Screen.width / 2;
        retPos.y -= Screen.height / 2;

        return retPos * m_viewMultiple;
    }
}
