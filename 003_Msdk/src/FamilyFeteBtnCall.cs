/*
 * A delegate type taking one object parameter and returning void.
 */
using UnityEngine;

public delegate void FamilyFeteBtnCall(object para);
