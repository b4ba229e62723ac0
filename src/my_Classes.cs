/*
 * An empty class with only a parameterless constructor and no members.
 */
using UnityEngine;

public class my_Classes
{
    public my_Classes() 
    {
    }
}
