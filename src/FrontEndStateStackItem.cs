/*
 * Holds one front-end state enum value as a stack entry.
 */
using System;

[Serializable]
public class FrontEndStateStackItem
{
    public FrontEndStateEnum state;

    public FrontEndStateStackItem(FrontEndStateEnum initialState)
    {
        state = initialState;
    }
}
