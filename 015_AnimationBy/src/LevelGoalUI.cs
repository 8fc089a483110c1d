/*
 * Drives a goal panel that expands and minimizes by tweening one container's anchors, pivot,
 * position and size toward two template RectTransforms, with an icon fade and a click effect. The
 * info button, wired in TryInit, toggles between the two states, and Init schedules automatic
 * toggles for a level lasting time seconds. Tweens are kept in _curTweens so that each new resize
 * kills the one before. TryInit, run from Start, creates that list, so Start must run before Init
 * or any toggle.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelGoalUI : MonoBehaviour
{
  private static readonly int IsEnable = Animator.StringToHash("IsEnable");
  [Header("Config")]
  [SerializeField] private Button _infoButton;
  [SerializeField] private TMP_Text[] _goalTexts;
  [SerializeField] private Image _goalIcon;
  [SerializeField] private float _animTime;
  
  [SerializeField] private RectTransform _curContainer;
  [SerializeField] private RectTransform _disableContainer;
  [SerializeField] private RectTransform _enabledContainer;
  
   private Coroutine _coroutine;
  private List<Tween> _curTweens;
  private bool _isInited;
  private float _startTimeToDisable;
  private bool _isEnabled;

  private void Start()
  {
    TryInit();
  }
    
  private bool TryInit()
  {
    if (_isInited) return false;
    
    _curTweens = new List<Tween>();
    _infoButton.onClick.AddListener(OnInfoButtonClick);

    return _isInited = true;
  }


  public void SetGoalInfo(Sprite icon, string textKey)
  {
    _goalIcon.sprite = icon;
    foreach (var text in _goalTexts) 
      text.text = I2.Loc.LocalizationManager.GetTranslation(textKey);
  }

  /// <summary>
  /// With time 120, it expands now, toggles again at 4 s, runs FirstShow at 65 s, and the coroutine
  /// acts at 70 s; a repeat call stops the earlier coroutine first.
  /// </summary>
  public void Init(float time)
  {
    _isEnabled = false;
    OnInfoButtonClick();
    this.DelayedCall(4f, OnInfoButtonClick);
    this.DelayedCall(time - 55f, FirstShow);
    _startTimeToDisable = Time.time + time;
    if (_coroutine != null)
    {
      StopCoroutine(_coroutine);
    }

    _coroutine = StartCoroutine(DisableTextBox(time));
  }

  public void FirstShow()
  {
    // Acts only while expanded: it toggles to minimized, then toggles back 4 s later.
    if (!_isEnabled) return;
    OnInfoButtonClick();
    this.DelayedCall(4f, OnInfoButtonClick);
  }

  public void OnScreenDisable()
  {
    if (_coroutine != null)
    {
      StopCoroutine(_coroutine);
    }
  }
  
  [ContextMenu("Expand")]
  public void Expand()
  {
    AnimateAnchorsAndPivots(_animTime, _enabledContainer, OnExpanded);
    SetTextBoxEnabled(true);
  }
    
  [ContextMenu("Minimize")]
  public void Minimize()
  {
    AnimateAnchorsAndPivots(_animTime, _disableContainer, () => SetTextBoxEnabled(false));
  }

  private void StopCurTweens()
  {
    foreach (var curTween in _curTweens)
      curTween?.Kill();
    _curTweens.Clear();
  }
  
  private void AnimateAnchorsAndPivots(float animTime, RectTransform targRect, TweenCallback onComplete = null)
  {
    this.DelayedCall(0.1f, () => VFXManager.instance.PlayEffect(new VFXRequest
    {
      pos = transform.position,
      type = TypeVFX.UIClickEffect,
      follow = false,
      effectScale = 0.2f,
    }));

    StopCurTweens();

    // All five tweens share animTime, but only the size tween is eased and carries onComplete, so
    // the callback fires when the size reaches the template.
    _curTweens.Add(_curContainer.DOAnchorMin(targRect.anchorMin, animTime));
    _curTweens.Add(_curContainer.DOAnchorMax(targRect.anchorMax, animTime));

    _curTweens.Add(_curContainer.DOPivot(targRect.pivot, animTime));
    
    _curTweens.Add(_curContainer.DOAnchorPos(targRect.anchoredPosition, animTime));
    _curTweens.Add(_curContainer.DOSizeDelta(targRect.sizeDelta, animTime).SetEase(Ease.InCirc).OnComplete(onComplete));
  }

  private void OnExpanded()
  {
      Debug.Log("Expand");
  }

  private void SetTextBoxEnabled(bool isEnabled)
  {
    // Inverts the icon's current alpha over _animTime: at alpha 1, v runs 0 to 1 and alpha goes 1
    // to 0; at alpha 0 it goes back to 1. Expand adds this after the resize has cleared the list,
    // so the resize does not kill it.
    _curTweens.Add(DOVirtual.Float(1 - _goalIcon.color.a, _goalIcon.color.a,_animTime, v => _goalIcon.color = 
        new Color(_goalIcon.color.r, _goalIcon.color.g, _goalIcon.color.b, 1 - v)));
  }

  private IEnumerator DisableTextBox(float time)
  {
    yield return new WaitForSeconds(time - 50f);
    // Toggles at once, then after the animation time marks the panel minimized and minimizes it,
    // so the panel ends minimized whichever state the toggle left.
    this.DelayedCall(0, OnInfoButtonClick);
    this.DelayedCall(_animTime, () =>
    {
      _isEnabled = false;
      Minimize();
    });
  }

  private void OnInfoButtonClick()
  {
    if (_isEnabled)
    {
      Minimize();
      _isEnabled = false;
    }
    else
    {
      Expand();
      _isEnabled = true;
      AidCore.Vibrate();
    }
  }
}
