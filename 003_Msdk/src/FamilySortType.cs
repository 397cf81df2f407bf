/*
 * Byte sort-key kinds: Int is 0, Long is 1, String is 2.
 */
using System;

public enum FamilySortType : byte
{
    Int,
    Long,
    String,
}
