/// <summary>
/// Values of a daily task's state as the task list shows it: 0 under way, 1 done with its reward
/// waiting (2, reward taken, is left out of the list).
/// </summary>
public static class TaskMgr
{
	public static class TaskDailyState
	{
		public const int none = 0;
		public const int over = 1;
	}
}
