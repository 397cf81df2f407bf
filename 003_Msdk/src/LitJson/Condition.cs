/*
 * Internal context kinds: inside an array or object, at or not at a property, or a value.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
