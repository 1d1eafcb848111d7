/*
 * Contract for saving an object's state as a string and restoring it from that string.
 */
namespace System;

public interface IStateRestorable
{
    string GetStateRestorableData();
    void RestoreState (string data);
}
