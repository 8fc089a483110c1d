/*
 * Exposes the two victory-screen multiplier ad button events; the no-thanks event passes a bool.
 */
using System;

public interface IResultVictoryUIButtonsClick
{
    event Action OnMultiplierAdClickedEvent;
    event Action<bool> OnMultiplierAdNoThanksClickedEvent;
}
