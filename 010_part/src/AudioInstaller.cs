/*
 * Registers one instantiated copy of the audio manager prefab as a single, eagerly created
 * AudioManager binding.
 */
using UnityEngine;
using Zenject;
#pragma warning disable IDE1006

public class AudioInstaller : MonoInstaller {
	[SerializeField] private GameObject audioManager;

	public override void InstallBindings() {
		Container.Bind<AudioManager>().FromInstance(Instantiate(audioManager).GetComponent<AudioManager>()).AsSingle().NonLazy();
	}
}
