/*
 * Declares a contract for types that expose a parameterless Init method.
 */
using UnityEngine;

public interface IInitialize
{
    void Init();
}
