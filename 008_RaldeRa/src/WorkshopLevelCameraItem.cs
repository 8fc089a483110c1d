/*
 * Serializable pairing of a starting level with a Cinemachine virtual camera.
 */
using Cinemachine;
using System;
using UnityEngine;

[Serializable]
public class WorkshopLevelCameraItem
{
    [Header("Change position need after 0 level")]
    public int startLevel;
    public CinemachineVirtualCamera cinemachineVirtualCamera;
}
