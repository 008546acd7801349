/*
 * Declares the four-member Face enum of directions and the six-member Sp enum.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public enum Face
{
    up, down, left, right
}

public enum Sp
{
    S, E, C, I, A, L
}
