/*
 * CB is a delegate type taking no arguments and returning void.
 */
using UnityEngine;

public delegate void CB();
