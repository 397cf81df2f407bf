/*
 * A delegate type that takes no arguments and returns nothing.
 */
using ProtoTable;
using ProtoObject;

public delegate void AllConfigLoaded();
