/*
 * Bit flags: Add is 1, then Sub 2 up to Neg 32, and ALL is 63, so combining all six gives ALL and
 * a single op is tested with &.
 */
using UnityEngine;

public enum MetaOp
{
	None,
	Add,
	Sub = 2,
	Mul = 4,
	Div = 8,
	Eq = 16,
	Neg = 32,
	ALL = 63
}
