/// <summary>
/// Implemented by objects that get and set a GvrBaseArmModel.
/// </summary>
public interface IGvrArmModelReceiver  {
    GvrBaseArmModel ArmModel { get; set; }
}
