/*
 * Carries no data; only its presence on a member matters.
 */
using UnityEngine;
using System;

public sealed class PassCSVCheck : System.Attribute
{
    public PassCSVCheck()
    {

    }
}
