using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A task tree. The default run starts the children: those added with addTask one after another,
/// those added with addTaskParallelly all at once; the task completes when all of them have.
/// A task whose run throws, or whose child fails, reports through taskErrorDelegate.
/// </summary>
public class Task
{
	public string name;
	public Action<Task> taskCompleteDelegate;
	public Action<Task> taskErrorDelegate;

	List<Task> sequence = new List<Task>();
	List<Task> parallel = new List<Task>();
	Task parent;
	int next;
	int pending;
	bool failed;

	public void addTask(Task task) {
		sequence.Add(task);
	}

	public void addTaskParallelly(Task task) {
		parallel.Add(task);
	}

	public void start() {
		try {
			run();
		}
		catch (Exception e) {
			Debug.LogError(e);
			error();
		}
	}

	public virtual void run() {
		pending = parallel.Count + (sequence.Count > 0 ? 1 : 0);
		if (pending == 0) {
			complete();
			return;
		}
		foreach (Task t in parallel) {
			begin(t);
		}
		if (sequence.Count > 0) {
			begin(sequence[next = 0]);
		}
	}

	public void complete() {
		if (taskCompleteDelegate != null) {
			taskCompleteDelegate(this);
		}
		if (parent != null) {
			parent.childComplete(this);
		}
	}

	void begin(Task task) {
		task.parent = this;
		task.start();
	}

	void childComplete(Task task) {
		if (sequence.Contains(task) && ++next < sequence.Count) {
			begin(sequence[next]);
		}
		else if (--pending == 0) {
			complete();
		}
	}

	void error() {
		if (failed) {
			return;
		}
		failed = true;
		if (taskErrorDelegate != null) {
			taskErrorDelegate(this);
		}
		if (parent != null) {
			parent.error();
		}
	}
}
