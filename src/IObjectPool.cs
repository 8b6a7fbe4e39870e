/*
 * Pool contract covering counts, empty and full checks, clearing, preallocation and disposal.
 */
using System;

public interface IObjectPool : IDisposable
{
	int NumAllocatedObjects { get; }
	bool IsPoolEmpty { get; }
	bool IsPoolFull { get; }
	void Clear();
	void Allocate(int amount);
}
