/*
 * Lists the feedback kinds: positive, negative, random or neutral.
 */
using UnityEngine;

public enum FeedbackType
{
    Positive,
    Negative,
    Random,
    Neutral
}
