/*
 * Holds handlers for rewarded-video events; only the close handler acts, restarting the "game"
 * BGM, and the rest are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using com.norriria.gameworks;
using SocialConnector;
using Unity;

public class VideoScript : MonoBehaviour
{
	private void Start()
	{
	}

    private void RewardedVideoAdOpenedEvent() { }
	private void RewardedVideoAdClosedEvent() {
		Sound.PlayBGM("game");
	}
	private void RewardedVideoAvailabilityChangedEvent(bool canShowAd) { }
	private void RewardedVideoAdStartedEvent() { }
	private void RewardedVideoAdEndedEvent() { }
}
