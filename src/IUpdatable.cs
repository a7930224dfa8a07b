/// <summary>
/// Exposes Update and FixedUpdate so that something else can tick it.
/// </summary>
public interface IUpdatable
{
	void Update();
	void FixedUpdate();
}
