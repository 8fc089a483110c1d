using DG.Tweening;
using UnityEngine;

/// <summary>
/// панели читов и интерактов
/// </summary>
public class BlockingPanelScript : ModuleClass
{
	#region Данные для дизайнеров

	/// <summary>
	/// Папка с выкручивающимися винтами
	/// </summary>
	[SerializeField]
	private GameObject screws;

	/// <summary>
	/// панель, прикрывающая игроков от их действий
	/// </summary>
	[SerializeField]
	private GameObject panel;

	/// <summary>
	/// кол-во "быстробыстрых тапов" для выкручивания одного винта 
	/// </summary>
	[SerializeField] 
	private int tapsToUnscrew;

	/// <summary>
	/// партиклы, выкручивающие винты
	/// </summary>
	[SerializeField]
	private GameObject screwParticles;
	#endregion

	/// <summary>
	/// массив винтов
	/// </summary>
	private GameObject[] screw;
	
	/// <summary>
	/// кол-во быстрых тапов для каждого винта
	/// </summary>
	private int[] screwTaps;
	
	/// <summary>
	/// массив состояний винтов ("не выкручен")
	/// </summary>
	private bool[] screwsState;

	public override ModuleType ModuleType
	{
		get
		{
			return ModuleType.Screws;
		}
	}

	/// <summary>
	/// Screws are taken from the children once here; children added afterwards are never counted.
	/// </summary>
	private void Start()
	{
		GetScrews();
		SetScrewTapsArray();
		panel.SetActive(false);
	}

	/// <summary>
	/// Получение массива всех винтов со сцены 
	/// </summary>
	private void GetScrews()
	{
		var amount = screws.transform.childCount;
		
		//заполняем массив винтов
		screw = new GameObject[amount];
		for (var i = 0; i < amount; i++) 
			screw[i] = screws.transform.GetChild(i).gameObject;
		Debug.LogWarning(screw.Length + " " + amount);
		//заполняем массив стейтов винтов
		screwsState = new bool[amount];
		SetInteractionArray(screw);
	}

	/// <summary>
	/// Подсчет кол-ва тапов для каждого винта
	/// </summary>
	private void SetScrewTapsArray()
	{
		//сколько тапов надо сделать, чтобы выкрутить один винт
		var fullNeedTaps = tapsToUnscrew;
		//сколько винтов надо выкрутить
		var needScrewToUnscrew = screw.Length;

		//задаем тапы для каждого винта
		screwTaps = new int[needScrewToUnscrew];
		// Each screw takes the designer's taps: 3 taps over 2 screws gives 3 each, so 6 in total.
		for (var i = 0; i < needScrewToUnscrew; i++)
			screwTaps[i] = fullNeedTaps;
	}

	protected override void Interact(GameObject interactObject)
	{
		//отклыкиваться, только если задача еще не выполнена
		if (!completed)
		{
			// A tap on an object that is not a screw still runs the completion check below.
			var screwIndex = System.Array.IndexOf(screw, interactObject);

			//если не все винты выкручены
			if (screwIndex >= 0 && screwTaps[screwIndex] != 0)
			{
				//уменьшаем кол-во оставшихся тапов на винте которого тапнули
				screwTaps[screwIndex] -= 1;

				//если винт выкручен
				if (screwTaps[screwIndex] <= 0)
				{
					RemoveScrew(interactObject);
				}
			}

			// With no child screws the state array is empty, so the first interaction completes
			// the module.
			CheckScrews();
		}
	}

	/// <summary>
	/// "удаление" винта со сцены
	/// </summary>
	private void RemoveScrew(GameObject screwObject)
	{
		screwObject.SetActive(false);

		//меняем стейт винта в массиве стейтов на "Откручен"
		for (var i = 0; i < screw.Length; i++)
		{
			// Marks every entry equal to this object, so a duplicate reference is set too.
			if(screw[i] == screwObject)
				screwsState[i] = true;
		}

		//партиклы в позиции винта
		if (screwParticles != null)
		{
			var tempObj = Instantiate(screwParticles);
			tempObj.transform.position = screwObject.transform.position;
			// The particle copy is destroyed after two seconds whether or not its effect has
			// finished.
			Destroy(tempObj, 2f);
		}
	}


	/// <summary>
	/// Проверить, что все винты откручены
	/// </summary>
	private void CheckScrews()
	{
		var isAllScrewsClear = true;

		//проверяем значение элементов массива состояний
		foreach (var t in screwsState)
		{
			isAllScrewsClear &= t;
		}

		//если все элементы == да, уведомляем об окончании модуля
		if (isAllScrewsClear)
		{
			CompletedModule();
		}
	}

	protected override void CompletedModule()
	{
		// The panel is shown before the base completion logic runs.
		panel.SetActive(true);
		base.CompletedModule();
	}
}
