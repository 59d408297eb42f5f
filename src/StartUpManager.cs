/*
 * Lazily created singleton that builds and starts the local startup task chain. A root task wraps
 * a parallel group holding the definition loader, and its completion and error callbacks only log.
 */
using UnityEngine;

public class StartUpManager
{
	private static StartUpManager _instance;
	public StartUpManager ()
	{
		
	}

	
	public static StartUpManager instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new StartUpManager();
			}
			return _instance;
		}
	}
	
	public void startUpLoadLocal()
	{
		Debug.Log("startUpLoadLocal");
		Task task = new Task();
		task.name = "loadMeLocal";
		task.taskCompleteDelegate = loadMeComplete;
		task.taskErrorDelegate = loadMeError;
		Task ptask = new Task();
		ptask.name = "parallel";
		ptask.addTaskParallelly(new S0_LoadDefination());
		task.addTask(ptask);
		task.start();
	}
	
	
	private void loadMeComplete(Task task)
	{
		Debug.Log("======loadMeComplete");
	}
	
	private void loadMeError(Task task)
	{
		Debug.Log("======loadMeError");
	}
	
}
