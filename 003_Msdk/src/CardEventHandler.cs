/*
 * A parameterless void delegate with CB's signature, yet a distinct type.
 */
using ProtoObject;

public delegate void CardEventHandler();
