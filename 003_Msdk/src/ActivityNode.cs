/*
 * A struct pairing an int index with a list of ints.
 */
using System.Collections.Generic;
using ProtoObject;

public struct ActivityNode
{
    public int index;
    public List<int> activitys;
}
