/// An interface used to set GvrControllerInputDevice for a pointer.
public interface IGvrControllerInputDeviceReceiver {
  /// <summary>
  /// Set-only, so callers can assign the device but never read it back.
  /// </summary>
  GvrControllerInputDevice ControllerInputDevice { set; }
}
