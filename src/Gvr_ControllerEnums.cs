// Steam VR-like C# API for accessing Daydream Controller state.

/// GvrConnectionState indicates the state of the connection to the Controller.
public enum GvrConnectionState
{
  /// Any error condition, including:
  ///  - Bluetooth is disabled.
  ///  - A different GVR application has taken ownership of the Controller service.
  Error = -1,

  /// The Bluetooth connection is disconnected and no connection attempt is in progress.
  Disconnected = 0,

  /// A scan is in progress looking for a Controller to connect to.
  Scanning = 1,

  /// A connection attempt is in progress.
  Connecting = 2,

  /// A connection attempt succeeeded.
  Connected = 3
}

/// GvrControllerApiStatus indicates the success or failure state of the (native) controller client.
public enum GvrControllerApiStatus
{
  /// <summary>
  /// Ok is 0; every other value, including Error at -1, is a failure state.
  /// </summary>
  Error = -1,
  Ok = 0,
  Unsupported = 1,
  NotAuthorized = 2,
  Unavailable = 3,
  ApiServiceObsolete = 4,
  ApiClientObsolete = 5,
  ApiMalfunction = 6
}

/// GVR Controller button state (pressed / not pressed) uses this button
/// bitmask. We use ints as the data type to facilitate queries.
// Bits are from hardware message structures.
public enum GvrControllerButton
{
  /// <summary>
  /// Bits are not in declaration order: TouchPadButton is 2, System 4, App 8. Bit 0 is unused.
  /// </summary>
  TouchPadButton = 1 << 1,
  /// <summary>
  /// 1 &lt;&lt; 31 is int.MinValue, a negative value, so test a mask with (mask &amp; bit) != 0,
  /// never &gt; 0.
  /// </summary>
  TouchPadTouch = 1 << 31,
  App = 1 << 3,
  System = 1 << 2,
  Reserved0 = 1 << 6,
  Reserved1 = 1 << 7,
  Reserved2 = 1 << 8,
}

/// GVR Controller battery level values.
public enum GvrControllerBatteryLevel
{
  Error = -1,
  Unknown = 0,
  CriticalLow = 1,
  Low = 2,
  Medium = 3,
  AlmostFull = 4,
  Full = 5
}

///  GVR Controller error types (may connect to GvrController.ErrorStateStatus later).
///  Some error types can also be found in gvr_controller_api_status.
public enum GvrErrorType
{
  None = 0,
  // Failed to create a native handle for GVR Controller.
  ControllerCreateFailed = 2,
  NoFrameAavilable = 3,
  // The following codes are defined for the upper layer.
  NoEventAvailable = 1000000,
  NoPropertyAvailable = 1000001
}

/// GVR Event types.
public enum GvrEventType
{
  Invalid = -1,
  /// Event for user performing recentering gesture.
  Recenter = 1,
  /// Event for user moving out of safety region.
  SafetyRegionExit = 2,
  /// Event for user moving back into safety region.
  SafetyRegionEnter = 3
}

/// This enum is used to differentiated GvrControllerInput's handedness.
/// Kept in sync with gvr_controller_hand.
public enum GvrControllerHand
{
  /// <summary>
  /// Values are implicit (Right 0 to NonDominant 3), so reordering changes them and breaks the
  /// sync.
  /// </summary>
  Right,
  Left,
  Dominant,
  NonDominant
}
