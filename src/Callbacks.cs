/*
 * Declares two callback delegates: a parameterless action, and one reporting success.
 */
using UnityEngine;

public delegate void ActionDelegate();
public delegate void SuccessDelegate(bool success);
