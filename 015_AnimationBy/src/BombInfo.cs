/*
 * Runs a bomb built from ordered module sequences plus bad and neutral modules, unlocking each
 * sequence only when every module of the one before it is complete. SetupModuleCompletion must run
 * first: it routes module completion, failure, move and turn requests into this class.
 * StartSolveBomb then starts again from sequence 0, and CheckCurrentSequence advances the index
 * and enables the next modules. Move and turn requests run as DOTween tweens inside coroutines,
 * and the coroutine handles also serve as busy flags. The class also moves the camera, shows the
 * level goal, decides whether the finger may turn the bomb, and plays the opening animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using CALRIRO;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Zenject;

public class BombInfo : MonoBehaviour
{
	/// <summary>
	/// A group of modules that are enabled together; the bomb moves past the group only once every
	/// module in it reports IsCompleted.
	/// </summary>
	[Serializable]
	public class ModuleSequence
	{
		[SerializeField]
		private ModuleClass[] m_modules;

		public ModuleClass[] Modules => m_modules;
	}

	[SerializeField]
	private Sprite m_resultScreenSharingSprite;

	[SerializeField]
	private ModuleSequence[] m_moduleSequences;

	/// <summary>The bomb as an item: its dimension, which the moving key's focus measures against.</summary>
	public BombItem item = new BombItem();

	[SerializeField]
	private ModuleClass[] m_badModules;

	[SerializeField]
	private ModuleClass[] m_neutralModules;

	[SerializeField]
	protected GradientBackgroundConfig m_backConfig;

	[Header("Goal Configuration")]
	[SerializeField]
	[TermsPopup]
	private string _goalText;

	[SerializeField]
	private Sprite _goalIcon;

	[SerializeField]
	private float _startShowTime;

	[SerializeField]
	private GiftConfig m_levelGift;

	[Inject]
	private LevelGoalUI _levelGoalUi;

	[Inject]
	private InstrumentsController m_instrumentsController;

	[Inject]
	private Camera m_camera;

	/// <summary>
	/// The module holding the interaction lock, or null when none does.
	/// </summary>
	private ModuleClass m_interactModule;

	/// <summary>
	/// Index of the sequence being solved; once it reaches m_moduleSequences.Length, the checks
	/// move on to the first bad and neutral modules.
	/// </summary>
	private int m_curSquenceIndex;

	/// <summary>
	/// Post effect that StartSolveBomb turns off and CheckCurrentSequence turns back on when no
	/// sequences remain.
	/// </summary>
	private IBlinkEnable m_blinkEnable;

	/// <summary>
	/// Non-null while a move tween runs; IsPositioningActive reads it, and it is cleared when the
	/// tween ends.
	/// </summary>
	private Coroutine m_applyPositionCoroutine;

	private Coroutine m_applyRotationCoroutine;

	/// <summary>
	/// Written only by OnApplyPosition; a running move stops early when it changes, and CanRotate
	/// refuses any value other than zero.
	/// </summary>
	private Vector3 m_bombPosition;

	private bool m_forceLockRotation;

	private Dictionary<Rigidbody, bool> _rigidbodiesStates;

	/// <summary>
	/// Filled on the first read of OrigPosition and kept after that, so later moves do not change
	/// it.
	/// </summary>
	private Vector3? m_origPos = null;

	[Header("Bomb Animators")]
	[SerializeField]
	private Animator m_bombAnimator;

	[SerializeField]
	private Animator m_endAnimator;

	public GiftConfig LevelGift => m_levelGift;

	[Header("Play")]
	/// <summary>The bomb's id, which the game config may list as unsafe.</summary>
	public string code = "";

	/// <summary>The seconds the player has to defuse the bomb.</summary>
	public float time = 60f;

	/// <summary>The module types the bomb asks for; empty: the types the bomb holds.</summary>
	public ModuleType[] specificModules = new ModuleType[0];

	public int redWires;
	public int combineWires;
	public int recognizedButtons;
	public int chordButtons;

	/// <summary>Whether the bomb turns with the finger (else a swipe in the required direction turns it).</summary>
	public bool mouseRotation = true;

	/// <summary>The swipe that turns the bomb: 0 right, 1 left, 2 up, 3 down.</summary>
	public int requiredSwipe;

	/// <summary>The bomb's box, shown when the bomb is scaled into the workshop.</summary>
	public GameObject originalBox;

	public bool IsRotationActive => m_applyRotationCoroutine != null;

	public bool IsPositioningActive => m_applyPositionCoroutine != null;

	/// <summary>
	/// Each event starts as an empty delegate, so CheckCurrentSequence and the module lambdas can
	/// invoke it without a null check.
	/// </summary>
	public event Action<ModuleClass> BadModuleCompleted = delegate
	{
	};

	public event Action<ModuleClass> BadModuleFailed = delegate
	{
	};

	public event Action<ModuleClass> NeutralModuleCompleted = delegate
	{
	};

	public event Action<ModuleClass> NeutralModuleFailed = delegate
	{
	};

	/// <summary>
	/// Has no default handler, so it is invoked with a null check.
	/// </summary>
	public event Action<BombInfo, ModuleClass> OnModuleCompleted;

	public GradientBackgroundConfig BackConfig => m_backConfig;

	public ModuleSequence[] ModuleSequences => m_moduleSequences;

	public ModuleClass[] BadModules => m_badModules;

	public ModuleClass[] NeutralModules => m_neutralModules;

	/// <summary>
	/// Enumerated lazily in a fixed order: every sequence's modules in sequence order, then the bad
	/// modules, then the neutral ones.
	/// </summary>
	public IEnumerable<ModuleClass> AllModules
	{
		get
		{
			ModuleSequence[] moduleSequences = m_moduleSequences;
			foreach (ModuleSequence moduleSequence in moduleSequences)
			{
				ModuleClass[] modules = moduleSequence.Modules;
				for (int j = 0; j < modules.Length; j++)
				{
					yield return modules[j];
				}
			}
			ModuleClass[] badModules = m_badModules;
			for (int i = 0; i < badModules.Length; i++)
			{
				yield return badModules[i];
			}
			badModules = m_neutralModules;
			for (int k = 0; k < badModules.Length; k++)
			{
				yield return badModules[k];
			}
		}
	}

	public Sprite ResultScreenSharingSprite => m_resultScreenSharingSprite;

	/// <summary>
	/// Removes the completion and failure callbacks from all modules and drops the event handlers;
	/// the move and turn subscriptions stay.
	/// </summary>
	private void OnDestroy()
	{
		DeactivateModules();
		BadModuleCompleted = null;
		BadModuleFailed = null;
		NeutralModuleCompleted = null;
		NeutralModuleFailed = null;
	}

	/// <summary>
	/// Any sequence module with IsResetEnabled returns full progress before counting starts; with
	/// no sequence modules at all the float division is 0/0 and gives NaN.
	/// </summary>
	public float GetCompletedProgress()
	{
		foreach (ModuleSequence moduleSequence in m_moduleSequences)
		{
			foreach (ModuleClass moduleClass in moduleSequence.Modules)
			{
				if (moduleClass.IsResetEnabled)
				{
					return 1f;
				}
			}
		}
		float completed = 0f;
		foreach (ModuleSequence moduleSequence in m_moduleSequences)
		{
			foreach (ModuleClass moduleClass in moduleSequence.Modules)
			{
				if (moduleClass.IsCompleted)
				{
					completed += 1f;
				}
			}
		}
		// Only modules inside sequences are counted, against the number of sequence modules.
		// Example: 6 completed of 6 sequence modules gives 1, whatever the bad and neutral modules.
		return completed / m_moduleSequences.Sum(sequence => sequence.Modules.Length);
	}

	/// <summary>
	/// Assignment replaces the earlier handlers, and failed bad or neutral modules are always
	/// routed to the handlers that deactivate them.
	/// </summary>
	public void SetupModuleCompletion(Action<ModuleClass> onSuccess, Action<ModuleClass> onBadModuleSuccess, Action<ModuleClass> onNeutralSuccess)
	{
		this.OnModuleCompleted = (bomb, module) => onSuccess(module);
		this.BadModuleCompleted = onBadModuleSuccess;
		this.BadModuleFailed = OnBadModuleFailed;
		this.NeutralModuleCompleted = onNeutralSuccess;
		this.NeutralModuleFailed = OnNeutralModuleFailed;

		// Each module reports its completion and failure to the bomb, and moves the bomb.
		foreach (ModuleSequence moduleSequence in m_moduleSequences)
		{
			foreach (ModuleClass module in moduleSequence.Modules)
			{
				// Removing before adding keeps a single subscription when setup runs more than
				// once.
				module.OnCompleted -= OnSequenceModuleCompleted;
				module.OnCompleted += OnSequenceModuleCompleted;
			}
		}
		foreach (ModuleClass module in m_badModules)
		{
			// The lambdas read the event each time they run, so a later reassignment of the event
			// still reaches these modules.
			module.OnCompleted = x => BadModuleCompleted(x);
			module.OnFailed = x => BadModuleFailed(x);
		}
		foreach (ModuleClass module in m_neutralModules)
		{
			module.OnCompleted = x => NeutralModuleCompleted(x);
			module.OnFailed = x => NeutralModuleFailed(x);
		}
		foreach (ModuleClass module in AllModules)
		{
			// Every module, including bad and neutral ones, can ask to move, reset or turn the
			// bomb.
			module.OnApplyPosition -= OnApplyPosition;
			module.OnApplyPosition += OnApplyPosition;
			module.OnResetPosition -= OnResetPosition;
			module.OnResetPosition += OnResetPosition;
			module.OnApplyRotation -= OnApplyRotation;
			module.OnApplyRotation += OnApplyRotation;
		}
	}

	/// <summary>
	/// Notifies listeners first, then checks whether the finished module completes its sequence.
	/// </summary>
	private void OnSequenceModuleCompleted(ModuleClass module)
	{
		OnModuleCompleted?.Invoke(this, module);
		CheckCurrentSequence();
	}

	/// <summary>
	/// One module interacts at a time: the module that starts interacting holds the bomb (and shows
	/// its tool) until it stops.
	/// </summary>
	public bool TryIterationInteract(ModuleClass module, GameObject interactObject = null)
	{
		// The module holding the lock may call again; any other module is refused until the holder
		// unregisters.
		if (m_interactModule != null && m_interactModule != module)
		{
			return false;
		}
		m_interactModule = module;
		if (m_instrumentsController != null)
		{
			m_instrumentsController.TryStartInteract(module, interactObject);
		}
		return true;
	}

	public void UnregisterInteractModule(ModuleClass module, bool force = false)
	{
		// Only the holder or a forced call frees the lock, but the instruments controller is asked
		// to stop in either case.
		if (m_interactModule == module || force)
		{
			m_interactModule = null;
		}
		if (m_instrumentsController != null)
		{
			m_instrumentsController.TryStopInteract(module, null, force);
		}
	}

	/// <summary>The camera's distance from the bomb.</summary>
	public float DistanceFromBomb => Vector3.Distance(m_camera.transform.position, base.transform.position);

	/// <summary>Moves the camera along its view to the given distance from the bomb.</summary>
	public void SetDistanceFromBomb(float distance, float time = 0f)
	{
		// The camera steps back from the bomb along its own forward axis; for a bomb at the
		// origin, forward (0,0,1) and distance 5, the target is (0,0,-5). A time of zero or less
		// moves it at once.
		Vector3 target = base.transform.position - m_camera.transform.forward * distance;
		if (time <= 0f)
		{
			m_camera.transform.position = target;
			return;
		}
		m_camera.transform.DOMove(target, time);
	}

	public void SetupLevelGoal()
	{
		// An active win multiplier challenge replaces the inspector goal text and icon before the
		// goal UI receives them.
		if (LevelManager.Instance.ActiveWinMultiplierChallenge)
		{
			_goalText = "ADD 3 MODULES";
			_goalIcon = LevelManager.Instance.WinMultiplierChallenge.icon;
		}
		if (_levelGoalUi != null)
		{
			_levelGoalUi.SetGoalInfo(_goalIcon, _goalText);
			_levelGoalUi.Init(_startShowTime);
		}
	}

	public void SetModulesBlink(IBlinkEnable blinkEnable)
	{
		m_blinkEnable = blinkEnable;
		// Rechecks at once, so the post effect comes on right away if every sequence is already
		// done.
		CheckCurrentSequence();
	}

	public void DeactivateModules()
	{
		foreach (ModuleSequence moduleSequence in m_moduleSequences)
		{
			foreach (ModuleClass moduleClass in moduleSequence.Modules)
			{
				moduleClass.OnCompleted = null;
				moduleClass.OnFailed = null;
			}
		}
		foreach (ModuleClass moduleClass in m_badModules)
		{
			moduleClass.OnCompleted = null;
			moduleClass.OnFailed = null;
		}
		foreach (ModuleClass moduleClass in m_neutralModules)
		{
			moduleClass.OnCompleted = null;
			moduleClass.OnFailed = null;
		}
	}

	private void OnBadModuleCompleted(ModuleClass module)
	{
		if (m_curSquenceIndex >= m_moduleSequences.Length)
		{
			m_neutralModules[0].AllowStaySuccess = true;
			m_neutralModules[0].OnModuleSuccess();
			m_badModules[0].SetupBomb(0.4f, delegate
			{
				m_neutralModules[0].OnModuleFailed();
			});
		}
	}

	private void OnBadModuleFailed(ModuleClass module)
	{
		module.DeactivateModule();
	}

	private void OnNeutralModuleCompleted(ModuleClass module)
	{
		bool allowStaySuccess = !LevelManager.Instance.NeutralModulesCompleted;
		LevelManager.Instance.NeutralModulesCompleted = true;
		module.SetupBomb(0.4f, delegate
		{
			if (m_curSquenceIndex >= m_moduleSequences.Length)
			{
				m_badModules[0].AllowStaySuccess = allowStaySuccess;
				m_badModules[0].OnModuleSuccess();
			}
		});
	}

	private void OnNeutralModuleFailed(ModuleClass module)
	{
		module.DeactivateModule();
	}

	/// <summary>
	/// Walks the sequences recursively. With 3 sequences at index 0: if every module of sequence 0
	/// is complete, the index becomes 1 and the check repeats; if sequence 1 has an unfinished
	/// module, all of its modules are enabled and marked started. An empty sequence counts as
	/// complete and is skipped.
	/// </summary>
	private void CheckCurrentSequence()
	{
		bool flag = m_curSquenceIndex < m_moduleSequences.Length;
		ModuleClass[] modules = flag ? m_moduleSequences[m_curSquenceIndex].Modules : new ModuleClass[0];
		foreach (ModuleClass moduleClass in modules)
		{
			if (!moduleClass.IsCompleted)
			{
				flag = false;
				break;
			}
		}
		if (flag)
		{
			++m_curSquenceIndex;
			CheckCurrentSequence();
			return;
		}
		if (m_curSquenceIndex < m_moduleSequences.Length)
		{
			ModuleClass[] sequenceModules = m_moduleSequences[m_curSquenceIndex].Modules;
			for (int i = 0; i < sequenceModules.Length; i++)
			{
				sequenceModules[i].enabled = sequenceModules[i].IsStarted = true;
			}
		}
		// Reads element 0 of both the bad and the neutral arrays, so each needs at least one
		// module once the sequences are finished.
		if (m_curSquenceIndex >= m_moduleSequences.Length)
		{
			if (m_badModules[0].IsCompleted)
			{
				BadModuleCompleted(m_badModules[0]);
			}
			if (m_neutralModules[0].IsCompleted)
			{
				NeutralModuleCompleted(m_neutralModules[0]);
			}
			if (m_blinkEnable != null)
			{
				m_blinkEnable.SetPostEffectEnabled(true);
			}
		}
	}

	public void StartSolveBomb()
	{
		if (m_blinkEnable != null)
		{
			m_blinkEnable.SetPostEffectEnabled(false);
		}
		// Starting again at 0 replays the sequence walk from the first group, which skips any
		// groups already complete.
		StartNextSequence(0);
	}

	private void StartNextSequence(int nextSequence)
	{
		m_curSquenceIndex = nextSequence;
		// With no sequences left, the first bad module is set up at once with a zero delay.
		if (nextSequence >= m_moduleSequences.Length)
		{
			BadModules[0].SetupBomb(0f, null);
		}
		// Only modules already marked IsStarted are enabled. CheckCurrentSequence runs afterwards
		// and enables the modules it starts.
		AllModules.ForEach(delegate(ModuleClass x)
		{
			x.enabled = x.IsStarted;
		});
		CheckCurrentSequence();
	}

	private void OnApplyPosition(Vector3 position, float time)
	{
		// The new target is stored before the running move is stopped, so only this call's
		// coroutine owns the handle.
		m_bombPosition = position;
		if (m_applyPositionCoroutine != null)
		{
			StopCoroutine(m_applyPositionCoroutine);
		}
		m_applyPositionCoroutine = StartCoroutine(ApplyPositionCoroutine(position, time));
	}

	private void OnResetPosition(float time = 0f)
	{
		// A reset that arrives during a move is ignored while the current editor's bomb applies
		// zoom, and the running move continues.
		if (m_applyPositionCoroutine != null)
		{
			Runner currentEditor = LevelManager.Instance.CurrentEditor;
			if (currentEditor != null)
			{
				Bomb bomb = currentEditor.GetBomb();
				if (bomb != null && bomb.ApplyZoom)
				{
					return;
				}
			}
			StopCoroutine(m_applyPositionCoroutine);
		}
		m_applyPositionCoroutine = StartCoroutine(ApplyPositionCoroutine(Vector3.zero, time, true));
	}

	/// <summary>
	/// Scales the bomb to ModulesPanelOffset.Offset and moves it to the local position over the
	/// same time, checking once per frame. The handle is cleared only when the move finishes, and
	/// the coroutine leaves early if m_bombPosition has changed.
	/// </summary>
	private IEnumerator ApplyPositionCoroutine(Vector3 position, float time, bool isReset = false, bool disableRotation = false)
	{
		base.transform.DOScale(ModulesPanelOffset.Offset, time);
		Tweener interpolation = DOTween.To(() => base.transform.localPosition, delegate(Vector3 x)
		{
			base.transform.localPosition = x;
		}, position, time);
		while (interpolation.IsActive())
		{
			yield return null;
			if (m_bombPosition != position)
			{
				yield break;
			}
		}
		m_applyPositionCoroutine = null;
	}

	private void OnApplyRotation(Quaternion rotation, float time)
	{
		// A new turn replaces the running one; the new tween starts from the bomb's current
		// rotation.
		if (m_applyRotationCoroutine != null)
		{
			StopCoroutine(m_applyRotationCoroutine);
		}
		m_applyRotationCoroutine = StartCoroutine(ApplyRotationCoroutine(rotation, time));
	}

	private IEnumerator ApplyRotationCoroutine(Quaternion rotation, float time)
	{
		Tweener interpolation = DOTween.To(() => base.transform.localRotation, delegate(Quaternion x)
		{
			base.transform.localRotation = x;
		}, rotation, time);
		while (interpolation.IsActive())
		{
			yield return null;
		}
		m_applyRotationCoroutine = null;
	}

	/// <summary>
	/// Gives the local position at the first read, not the position the bomb is in now.
	/// </summary>
	public Vector3 OrigPosition
	{
		get
		{
			if (!m_origPos.HasValue)
			{
				m_origPos = base.transform.localPosition;
			}
			return m_origPos.Value;
		}
	}

	public bool CanRotate()
	{
		// Any touch whose index comes after RotationTouchID and lies over a Default-layer UI
		// element clears RotationTouchID to -1. For example, with 3 touches and ID 0, touches 1
		// and 2 are checked.
		if (Input.touchCount > 0)
		{
			for (int i = LevelManager.Instance.RotationTouchID + 1; i < Input.touchCount; i++)
			{
				if (MF_Layers.Default.HasMask(UIElementUnderPoint.Find(Input.GetTouch(i).position)))
				{
					LevelManager.Instance.RotationTouchID = -1;
				}
			}
		}
		// Rotation is refused while any sequence module locks it, and then for each game state
		// below; true comes back only when none applies.
		if (m_forceLockRotation || m_moduleSequences.Any(sequence => sequence.Modules.Any(module => module.IsLockRotation)))
		{
			return false;
		}
		if (m_bombPosition != Vector3.zero)
		{
			return false;
		}
		if (LevelManager.Instance.Paused)
		{
			return false;
		}
		if (LevelManager.Instance.Complete)
		{
			return false;
		}
		if (SubMenuManager.Instance.CurrentSubMenu != null)
		{
			return false;
		}
		if (StoreCanvas.Instance != null && StoreCanvas.Instance.IsActive)
		{
			return false;
		}
		if (CanvasRotationUI.Instance == null)
		{
			return false;
		}
		if (!BoostersController.Instance)
		{
			return false;
		}
		if (BoostersController.Instance.IsTutorialActive)
		{
			return false;
		}
		if (BoostersController.Instance.IsMetaSceneWorkspace)
		{
			return false;
		}
		return true;
	}

	public void Hide()
	{
		// Only a direct child named BackgroundParticle is hidden; when that child is missing,
		// nothing changes.
		Transform obj = base.transform.Find("BackgroundParticle");
		if (!ReferenceEquals(obj, null))
		{
			obj.gameObject.SetActive(false);
		}
	}

	public void DisableAnimator()
	{
		m_bombAnimator.enabled = false;
	}

	public void PreparationAnimStart()
	{
		// For each locker, the top part is moved to the locker with z set to -10 and slides to z
		// 100 over 50 seconds. The last child of each back-line entry has its rotation reset, and
		// the visuals fade to black over one second, after which the locker is deactivated.
		RoomsController.Instance.Lockers.ForEach(delegate(Locker locker)
		{
			Vector3 position = locker.TopLocker.localPosition;
			position.z = -10f;
			locker.TopLocker.SetParent(locker.transform, true);
			for (int i = 0; i < locker.BackLine.childCount; i++)
			{
				locker.BackLine.GetChild(i).GetChild(locker.BackLine.GetChild(i).childCount - 1).localRotation = Quaternion.identity;
			}
			// SetParent keeps the world pose, so the captured local values are applied again, this
			// time relative to the new parent.
			locker.TopLocker.localPosition = position;
			locker.TopLocker.DOLocalMoveZ(100f, 50f);
			locker.Visuals.DOColor(Color.black, 1f).SetEase(Ease.Linear).OnComplete(delegate
			{
				locker.TopLocker.gameObject.SetActive(false);
				locker.gameObject.SetActive(false);
			});
		});
		m_bombAnimator.enabled = true;
		// GetComponentsInChildren also returns the bomb animator itself, so every nested animator
		// is switched on before the state plays from time zero.
		Animator[] componentsInChildren = m_bombAnimator.GetComponentsInChildren<Animator>();
		foreach (Animator obj in componentsInChildren)
		{
			obj.enabled = true;
		}
		m_bombAnimator.Play("Bomb Preparation", 0, 0f);
	}

	public void PreparationAnimEnd()
	{
		// Resets any pose left by the preparation animation before the end animator takes over.
		base.transform.localScale = Vector3.one;
		base.transform.localPosition = Vector3.zero;
		base.transform.localRotation = Quaternion.identity;
		m_bombAnimator.enabled = false;
		m_endAnimator.enabled = true;
	}
}
