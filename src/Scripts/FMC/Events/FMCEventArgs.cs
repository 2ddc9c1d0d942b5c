/*
 * Event argument type with no fields; construction sets nothing.
 */
using UnityEngine;

public class FMCEventArgs
{
    public FMCEventArgs()
    {

    }
}
