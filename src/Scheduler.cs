/*
 * Runs callbacks after a delay in game time. AddTask queues a countdown, Update subtracts each
 * frame's deltaTime from every task, and LateUpdate removes the finished tasks, calling each
 * task's callback once as it is removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scheduler : MonoBehaviour
{
	private class SchedulerTask
	{
		public float timeLeft;
		public ActionDelegate finishDelegate;

		public SchedulerTask(float time, ActionDelegate onFinish)
		{
			timeLeft = time;
			finishDelegate = onFinish;
		}
	}

	public static Scheduler Instance;

	private List<SchedulerTask> tasks = new List<SchedulerTask>();

	private void Awake()
    {
		Instance = this;
    }

	void Update()
	{
		for (int i = 0; i < tasks.Count; i++)
        {
			tasks[i].timeLeft -= Time.deltaTime;
        }
	}

	private void LateUpdate()
	{
		tasks.RemoveAll(IsEndOfTime);
	}

	public void AddTask(float time, ActionDelegate onFinish)
    {
		tasks.Add(new SchedulerTask(time, onFinish));
    }

	/// <summary>
	/// Runs the callback and then clears it, and returns true so RemoveAll drops the task. For
	/// example, a 0.5 s task with 0.25 s frames reaches 0 and fires on the second frame.
	/// </summary>
	private bool IsEndOfTime(SchedulerTask task)
	{
		if (task.timeLeft <= 0)
		{
			if (task.finishDelegate != null)
			{
				task.finishDelegate();
				task.finishDelegate = null;
			}
		}
		return task.timeLeft <= 0;
	}
}
