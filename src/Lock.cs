/*
 * Runs a callback once every named hold has been released. Each Unlock removes one matching name,
 * and the callback fires when that removal leaves the list empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Lock
{
	private List<string> Locks = new List<string>();
	private ActionDelegate runOnUnlock;

	public Lock(ActionDelegate onUnlock)
    {
		runOnUnlock = onUnlock;
	}

	public Lock(string[] lockNames, ActionDelegate onUnlock)
	{
		Locks.AddRange(lockNames);
		runOnUnlock = onUnlock;
	}

	public void SetLock(string lockName)
    {
		Locks.Add(lockName);
    }

	/// <summary>
	/// Unknown names are ignored, and a name that was set twice needs two Unlock calls.
	/// </summary>
	public void Unlock(string lockName)
    {
		if (Locks.Contains(lockName))
        {
			Locks.Remove(lockName);
			if (Locks.Count == 0)
            {
				if (runOnUnlock != null)
                {
					runOnUnlock();
                }
            }
        }
    }
}
