/*
 * Raises OnBackButtonClick when the base class reports its button click.
 */
using System;
using UnityEngine;

public class BackButton : GameButton
{
	public event Action OnBackButtonClick = delegate { };
	
	protected override void ButtonClickHandler()
	{
		OnBackButtonClick?.Invoke();
	}
}
