/// <summary>
/// Base of every action. Start clears isComplete and calls OnStart; Stop, once, sets isComplete,
/// calls OnStop and tells the parent. While started, the UpdateManager ticks OnUpdate and
/// OnFixedUpdate.
/// </summary>
public abstract class AbstractAction : IAction
{
	protected bool _isComplete;
	protected IActionContainer _parent;
	private bool _isRunning;

	public bool isComplete
	{
		get {return _isComplete;}
	}

	public IActionContainer parent
	{
		get {return _parent;}
		set {_parent = value;}
	}

	public virtual void Start()
	{
		_isComplete = false;
		_isRunning = true;
		UpdateManager.Add(this);
		OnStart();
	}

	public void Stop()
	{
		if(_isComplete)
		{
			return;
		}
		_isComplete = true;
		_isRunning = false;
		UpdateManager.Remove(this);
		OnStop();
		if(_parent != null)
		{
			_parent.ActionComplete(this);
		}
	}

	public void Destroy()
	{
		_isRunning = false;
		UpdateManager.Remove(this);
		OnDestroy();
	}

	public void Update()
	{
		if(_isRunning)
		{
			OnUpdate();
		}
	}

	public void FixedUpdate()
	{
		if(_isRunning)
		{
			OnFixedUpdate();
		}
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void OnStop()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	protected virtual void OnUpdate()
	{
	}

	protected virtual void OnFixedUpdate()
	{
	}
}
