/*
 * A module that completes when the player keeps a press held long enough. LeanTouch finger down
 * and up set the filling flag and the button's pressed look. The button's pressed and released
 * events start a FillBar coroutine that raises or drains holdingTime. holdingTime is used as the
 * time at which the fill-bar clip is sampled, so it sets how full the bar looks. Reaching
 * totalHoldingTime calls OnModuleSuccess. StartModule wires the input, and OnDestroy removes the
 * LeanTouch handlers.
 */
using System.Collections;
using Lean.Touch;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PressureMeterModule : ModuleClass
{
    public override ModuleType ModuleType => ModuleType.PressureMeter;

    [SerializeField] string fillSound;

    [Space(5)]
    [SerializeField] TextMeshPro labelText = default;
    [SerializeField] GameObject fillBar = default;
    [SerializeField] Animator fillBarAnimator = default;
    [SerializeField] AnimationClip fillBarAnimationClip = default;
    [SerializeField] GameObject completeIndicator = default;

    [SerializeField] ButtonPress button = default;
    [SerializeField] float totalHoldingTime = default;
    
    float fillBarOriginalSize;
    float fillBarOriginalPosition;
    
    float holdingTime = default;
    bool filling = false;

    protected override void Awake()
    {
        base.Awake();

        // Stopping the animator leaves the bar pose to SampleAnimation alone.
        fillBarAnimator.speed = 0;
    }
    
    public override void StartModule()
    {
        base.StartModule();
       
        button.OnPressed.AddListener(() => HoldingButton(true));
        button.OnReleased.AddListener(() => HoldingButton(false));

        LeanTouch.OnFingerDown += OnFingerDown;
        LeanTouch.OnFingerUp += OnFingerUp;
    }

    private void OnDestroy()
    {
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;
    }

    void HoldingButton(bool isHolding)
    {
        if (isHolding)
        {
            StartCoroutine(FillBar(true));
        }
        else
        {
            StartCoroutine(FillBar(false));
        }
    }

    protected override void CompletedModule()
    {
        base.CompletedModule();

        completeIndicator.SetActive(true);
    }
    
    IEnumerator FillBar(bool increase)
    {
        // The loop runs only while filling matches its direction. Lifting the finger clears
        // filling, which ends a rising loop and lets a draining loop run.
        while (filling == increase)
        {
            if (increase)
            {
                holdingTime += Time.deltaTime;
            }
            else
            {
                // Draining is twice as fast as filling. For example, after 1 second held,
                // releasing brings holdingTime back to 0 in 0.5 seconds.
                holdingTime -= Time.deltaTime * 2;
            }

            if (holdingTime >= totalHoldingTime)
            {
                holdingTime = totalHoldingTime;
                // Clearing filling ends this loop and blocks any further rise until a new finger
                // down.
                filling = false;
                OnModuleSuccess();
                break;
            }

            if (holdingTime <= 0)
            {
                holdingTime = 0;
                SetAnimation(holdingTime);
                break;
            }

            SetAnimation(holdingTime);

            yield return null;
        }
    }

    void SetAnimation(float holdingTime)
    {
        // holdingTime is used directly as the clip time in seconds.
        fillBarAnimationClip.SampleAnimation(fillBar, holdingTime);
    }

    public override void ResetModule()
    {
        base.ResetModule();

        filling = false;
        holdingTime = 0;
        SetAnimation(0);
    }


    void OnFingerDown(LeanFinger finger)
    {
        filling = true;
        button.SetPressedState(true);
    }

    void OnFingerUp(LeanFinger finger)
    {
        filling = false;
        button.SetPressedState(false);
    }
}
