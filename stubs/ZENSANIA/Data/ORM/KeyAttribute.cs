// Stands in for the platform ORM's key marker: marks the key property or properties of an entity.
using System;

namespace ZENSANIA.Data.ORM
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class KeyAttribute : Attribute
    {
    }
}
