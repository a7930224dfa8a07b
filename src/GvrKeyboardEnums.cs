/// gvr_keyboard_event kept in sync with
/// //third_party/gvr_android_sdk/libraries/keyboard_sdk/cpp/gvr_keyboard_context.h

/// GVR Keyboard Error
public enum GvrKeyboardError
{
    UNKNOWN = 0,
    SERVICE_NOT_CONNECTED = 1,
    NO_LOCALES_FOUND = 2,
    SDK_LOAD_FAILED = 3
}

/// GVR Keyboard events
public enum GvrKeyboardEvent
{
    /// <summary>
    /// Values 0 to 3 match GvrKeyboardError one for one, so casting an error code keeps its
    /// meaning. Values 4 to 7 are non-error events.
    /// </summary>
    GVR_KEYBOARD_ERROR_UNKNOWN = 0,
    GVR_KEYBOARD_ERROR_SERVICE_NOT_CONNECTED = 1,
    GVR_KEYBOARD_ERROR_NO_LOCALES_FOUND = 2,
    GVR_KEYBOARD_ERROR_SDK_LOAD_FAILED = 3,
    GVR_KEYBOARD_SHOWN = 4,
    GVR_KEYBOARD_HIDDEN = 5,
    GVR_KEYBOARD_TEXT_UPDATED = 6,
    GVR_KEYBOARD_TEXT_COMMITTED = 7
};

/// GVR Keyboard text field input mode
public enum GvrKeyboardInputMode
{
    DEFAULT = 0,
    NUMERIC = 1
}
