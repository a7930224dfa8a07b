using UnityEngine;

public class PlayerControllerMoveToStationAction:AbstractAction
{
	private NPCPlayerController _playerController;
	private Transform _station;

	/// <summary>
	/// Sends the opponent to the next station, the list wrapping around, and finishes once it
	/// stands there. With no stations, or an empty entry, it finishes at once.
	/// </summary>
	protected override void OnStart ()
	{
		_station = null;

		int stationCount = _playerController.stations.Count;

		if(stationCount <= 0)
		{
			Stop();
			return;
		}

		if(_playerController.stationIndex < 0 || _playerController.stationIndex >= stationCount)
		{
			_playerController.stationIndex = 0;
		}

		_station = _playerController.stations[_playerController.stationIndex];
		_playerController.stationIndex = (_playerController.stationIndex + 1) % stationCount;

		if(_station == null)
		{
			Stop();
			return;
		}

		// The animator's move action walks the container to translateTarget.
		_playerController.playerContainer.translateTarget = _station;
	}

	protected override void OnFixedUpdate ()
	{
		if(_station == null || Vector3.Distance(_playerController.playerContainer.transform.position, _station.position) < 0.05f)
		{
			Stop();
		}
	}

	protected override void OnStop ()
	{
		_station = null;
	}

	protected override void OnDestroy ()
	{
		_station = null;
		_playerController = null;
	}

	public static PlayerControllerMoveToStationAction Create(NPCPlayerController playerController)
	{
		PlayerControllerMoveToStationAction action = new PlayerControllerMoveToStationAction();

		action._playerController = playerController;

		return action;
	}

}
