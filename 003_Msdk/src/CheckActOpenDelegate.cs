/*
 * A delegate type with no arguments that returns a bool.
 */
using ProtoObject;

public delegate bool CheckActOpenDelegate();
