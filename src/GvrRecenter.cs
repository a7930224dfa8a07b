/// gvr_recentering_flags kept in sync with
/// //third_party/gvr_android_sdk/libraries/headers/vr/gvr/capi/include/gvr_types.h
public enum GvrRecenterFlags {
  /// <summary>
  /// None is the sole named flag.
  /// </summary>
  None = 0
};

/// gvr_assistant_safety_region_type kept in sync with
/// //third_party/gvr_android_sdk/libraries/headers/vr/gvr/capi/include/gvr_assistant_safety_region.h
public enum GvrSafetyRegionType {
  None = 0, // There is no safety region defined.
  Cylinder = 1 // The safety region is defined as a cylinder around user's initial position.
};

/// gvr_recenter_event_type kept in sync with
/// //third_party/gvr_android_sdk/libraries/headers/vr/gvr/capi/include/gvr_events.h
public enum GvrRecenterEventType {
  /// <summary>
  /// Here 2 means aligned, but in GvrEventType it means SafetyRegionExit, so don't cast between the
  /// two.
  /// </summary>
  Invalid = -1,
  RecenterEventRestart = 1, // Event for user performing recentering gesture.
  RecenterEventAligned = 2 // Event for completing recentering gesture.
};
