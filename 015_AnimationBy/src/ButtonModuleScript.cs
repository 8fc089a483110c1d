/*
 * A colored button module that the player completes either by tapping through a set of visual
 * states or, when haveToHold is set, by holding the left mouse button for timeToHold seconds.
 * StartModule paints the button and its extra meshes with imageColor, then either finishes at once
 * when Picker already holds colorName or collects the tap states from the children of partStates.
 * Taps arrive through Interact and Use, holds through the Update polling in UpdateHoldingFeedback
 * and HoldingButton, and both paths end in PlayCompletionEffect. The holdedCorrectly flag stops
 * further hold and tap progress until ResetModule clears it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Lean.Touch;
using Model.User;
using static Instrument;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ButtonModuleScript : ModuleClass
{
    [Inject] private Model.User.User m_user;
    public override ModuleType ModuleType => _moduleType;
    
    [SerializeField] string fillSound;
    [SerializeField, Space] private GameObject partStates;
    [SerializeField] private GameObject usedState;
    [SerializeField] private GameObject completionEffect;
    [SerializeField] private Image holdProgressionBar;
    /// <summary>
    /// Direct children of partStates, filled by GetPartStates and indexed by curentState; only one
    /// of them is shown at a time.
    /// </summary>
    private GameObject[] partState;
    private int numberOfTapsNeeded;
    public Color imageColor;
    public string colorName;
    public bool haveToHold;
    [SerializeField] private float timeToHold;
    /// <summary>
    /// Seconds the button has been held so far, compared against timeToHold and set back to 0 on
    /// release.
    /// </summary>
    private float holdingTime;
    /// <summary>
    /// Set once completion begins; HoldingButton and Use do nothing while it is true.
    /// </summary>
    private bool holdedCorrectly;
    private bool ready;
    [SerializeField] private bool covered;
    [SerializeField] private Animator coverAnimator;
    [SerializeField] private GameObject holdingTimeTxt;
    [SerializeField] private GameObject[] materialsToChangeColor;
    [SerializeField] private AudioSource holdButtonAudio;
    private ModuleType _moduleType;
    [SerializeField] private ParticleSystem touchParticles;
    [SerializeField] private string MusicFile;
    private int curentState;
    private float startTouchTime;
    private float endTouchTime;
    private float touchTime;
    private bool touchstarted;
    
    protected override void Awake()
    {
        base.Awake();
        _moduleType = ModuleType.Button;
        CreateInteractionArray();
    }

    public override void Update()
    {
        base.Update();

        UpdateHoldingFeedback();
    }

    public override void StartModule()
    {
        base.StartModule();
        var buttonImage = GetComponentInChildren<MeshRenderer>();

        buttonImage.material.color = imageColor;

        foreach (var material in materialsToChangeColor)
            material.GetComponent<MeshRenderer>().material.color = imageColor;
        
        // A color already picked means this button counts as done: the module reports success and
        // plays its effect, and the tap states are hidden instead of read.
        if (Picker.Instance.selectedColors.ContainsKey(colorName))
        {
            DeactivateModule();
            partStates.SetActive(false);

            // Every entry except the last gets a white dissolve color; the last one gets a
            // dissolve center of -100, which ResetModule later sets back to 100.
            for (int i = 0; i < materialsToChangeColor.Length; i++)
                if (i != materialsToChangeColor.Length - 1)
                    materialsToChangeColor[i].GetComponent<MeshRenderer>().material.SetColor("_DissolveColor", Color.white);
                else
                    materialsToChangeColor[i].GetComponent<MeshRenderer>().material.SetFloat("_DissolveSliderCenter", -100);
            
            completed = true;
        }
        else
        {
            GetPartStates();
        }
    }
    
    public override void DeactivateModule()
    {
        // Setting the flag first keeps hold and tap input from advancing while the completion
        // effect runs.
        holdedCorrectly = true;
        if (holdingTimeTxt)
            if (holdingTimeTxt.TryGetComponent(out TextMesh textMesh))
                    textMesh.text = "";
        
        OnModuleSuccess();
        StartCoroutine(PlayCompletionEffect());
    }

    private void UpdateHoldingFeedback()
    {
      // Polls the left mouse button on every frame wherever it is pressed; the 0.015 raise on
      // press is undone by the matching lowering on release, so a down/up pair leaves the button
      // where it was.
      if (Input.GetMouseButtonDown(0))
      {
        transform.Translate(0, 0.015f, 0);
        if (holdButtonAudio)
          holdButtonAudio.Play();
      }

      if (Input.GetMouseButton(0) && haveToHold)
        HoldingButton(true);
      
      // A release before timeToHold cancels the hold: with timeToHold 3 and a release at 2.4 s,
      // holdingTime returns to 0, the cover goes back to Idle and the bar is hidden and emptied.
      if (Input.GetMouseButtonUp(0) && holdingTime < timeToHold && haveToHold)
      {
        if (holdButtonAudio)
          holdButtonAudio.Stop();

        holdingTime = 0;
        if (coverAnimator)
          coverAnimator.Play("Idle");
        if (holdProgressionBar)
        {
          holdProgressionBar.transform.parent.gameObject.SetActive(false);
          holdProgressionBar.fillAmount = 0;
        }
        if (holdingTimeTxt)
          if (holdingTimeTxt.TryGetComponent(out TextMesh textMesh))
            textMesh.text = "";
        
      }

      if (Input.GetMouseButtonUp(0))
      {
        transform.Translate(0, -.015f, 0);
      }

    }

    private void HoldingButton(bool isHolding)
    {
        if (isHolding && !holdedCorrectly)
        {
            // Time builds up by frame time, so the bar fill is holdingTime/timeToHold, e.g. 1.5/3
            // gives 0.5; the text shows whole seconds truncated, so 1.9 s reads "1 ".
            holdingTime += Time.deltaTime;
            if (coverAnimator)
            {
                coverAnimator.Play("Close");
            }
            if (holdProgressionBar)
            {
                holdProgressionBar.fillAmount = holdingTime / timeToHold;
                holdProgressionBar.transform.parent.gameObject.SetActive(true);
            }

            if (holdingTimeTxt)
                if (holdingTimeTxt.TryGetComponent(out TextMesh textMesh))
                    textMesh.text = $"{(int) holdingTime} ";
            
            // The first frame that reaches timeToHold completes the hold, and the flag set here
            // stops any further accumulation.
            if (holdingTime >= timeToHold)
            {
                holdedCorrectly = true;
                StartCoroutine(PlayCompletionEffect());

            }
        }
    }
    
    /// <summary>
    /// Collects only the direct children of partStates, in hierarchy order, which fixes the order
    /// the tap states appear in.
    /// </summary>
    private void GetPartStates()
    {
      List<GameObject> states = new List<GameObject>();

      foreach (Transform child in partStates.transform)
      {
        states.Add(child.gameObject);
      }

      partState = states.ToArray();
    }
    
    private void CreateInteractionArray()
    {
        // The button is its own interaction target.
        SetInteractionArray(new[] { gameObject });
    }

    protected override void Interact(GameObject interactObject)
    {
        ready = true;
        Use();
    }

    // Делает модуль использованным
    private void Use()
    {
      touchParticles.Play();
      // The index is raised before it is used, so the first tap shows state 1, not 0; with three
      // states the third tap reaches 3, starts completion and shows no state.
      if (!holdedCorrectly)
      {
        curentState++;
      
        if (curentState >= partState.Length)
        {
          holdedCorrectly = true;
          StartCoroutine(PlayCompletionEffect());
          return;
        }
        foreach (GameObject obj in partState)
        {
          obj.SetActive(false);
        }

        partState[curentState].SetActive(true);
      }
    }

    IEnumerator PlayCompletionEffect()
    {
        if (holdButtonAudio)
          holdButtonAudio.Stop();
        GetComponentInChildren<MeshRenderer>().material.DOColor(imageColor, "_FresnelColor", 1f);
        
        if (usedState)
          usedState.SetActive(true);
        // The pauses are fractions of timeToHold: with timeToHold 4 they are 0.25 s, 1 s and 0.25
        // s; with timeToHold 0 the steps follow each other with no pause.
        yield return new WaitForSeconds(timeToHold / 16);
      
        
        completionEffect.SetActive(true);
        partStates.SetActive(false);
      
        yield return new WaitForSeconds(timeToHold/ 4);
        touchParticles.Stop();
      
        yield return new WaitForSeconds(timeToHold/ 16);
        
        // Spawns the FinishButtonManager prefab from Resources and hands this module to its
        // TutorialModuleButtonScript when it has one.
        if (Instantiate(Resources.Load<GameObject>("Prefabs/FinishButtonManager"))
                .TryGetComponent(out TutorialModuleButtonScript leverManager))
        {
            leverManager.Initialize(this);
        }
      
        m_audioManager.TryChangeMusic(MusicFile);
        // Turning the collider off stops further taps after completion; ResetModule turns it back
        // on.
        gameObject.GetComponent<SphereCollider>().enabled = false;
        GetComponentInChildren<MeshRenderer>().material.DOColor(Color.white, "_FresnelColor", 2.5f);
    }

    public override void ResetModule()
    {
        base.ResetModule();
        // Clears completion and hold progress so the button can be played again; dissolve is
        // pushed back to fully visible and the tap states are shown again in place of the used ones.
        completed = false;
        holdedCorrectly = false;
        holdingTime = 0;
        curentState = 0;
        partStates.SetActive(true);
        if (usedState)
          usedState.SetActive(false);
        if (completionEffect)
          completionEffect.SetActive(false);
        foreach (GameObject material in materialsToChangeColor)
        {
            material.GetComponent<MeshRenderer>().material.SetFloat("_DissolveSliderCenter",100);
        }
        GetComponent<SphereCollider>().enabled = true;
    }

    private void OnFingerDown(LeanFinger finger)
    {
        HoldingButton(true);
    }

    /// <summary>
    /// Clears the hold at any finger release, whatever the elapsed time, but unlike the mouse path
    /// it leaves the audio and the cover animation alone.
    /// </summary>
    private void OnFingerUp(LeanFinger finger)
    {       
        holdingTime = 0;
        
        if (holdProgressionBar)
        {
            holdProgressionBar.transform.parent.gameObject.SetActive(false);
            holdProgressionBar.fillAmount = 0;
        }
        if (holdingTimeTxt)
            if (holdingTimeTxt.TryGetComponent(out TextMesh textMesh))
                textMesh.text = "";
    }
}
