/*
 * Declares a contract whose single method returns a System.Type.
 */
using System;

public interface IRegisteredComponent
{
    Type GetRegisteredComponentBaseClassType();
}
