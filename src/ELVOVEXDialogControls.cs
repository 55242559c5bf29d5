/*
 * Holds inspector references to dialogs, shop panels, the limit display and boost icons behind a
 * static Instance. Instance is set in Awake, so it is null before then and the last copy to wake
 * replaces earlier ones. The gift and play-video scripts reach _playVideo, _gameLimit and
 * _boostIcon_item through it.
 */
using UnityEngine;

public class ELVOVEXDialogControls : MonoBehaviour
{
	public RectTransform _gameLimit;
	public BoostIcon[] _boostIcon_item;

	public RectTransform _menuPlay;
	public RectTransform _menuComplete;
	public RectTransform _menuPause;
	public RectTransform _menuFailed;
	public RectTransform _preFailed;
	public RectTransform _boostShop;
	public RectTransform _liveShop;
	public RectTransform _gemsShop;
	public RectTransform _boostInfo;
	public RectTransform _settings;
	public RectTransform _tutorial;
	public RectTransform _inGameTutorial;
	public RectTransform _rate;
	public RectTransform _playVideo;
	public RectTransform _congratulations;

	private static ELVOVEXDialogControls ins;
	public static ELVOVEXDialogControls Instance { get { return ins; } }

	private void Awake()
	{
		ins = this;
	}
}
