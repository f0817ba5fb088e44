using UnityEngine;
using System;

/// <summary>
/// 풀을 지닌 class
/// </summary>
interface IPoolContainer
{
    /// <summary>
    /// Creation may finish asynchronously, so callers continue inside onComplete.
    /// </summary>
    void CreatePool(Action onComplete);

    void RemovePool();

    /// <returns>Pool Name 반환</returns>
    string PoolName();
}
