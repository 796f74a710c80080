/// <summary>
/// Lifecycle states of a task, from init and running to done, cancelled or error.
/// </summary>
public enum TaskState
{
	Init,
	Running,
	Done,
	Cancelled,
	Error
}
