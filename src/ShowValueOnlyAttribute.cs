/*
 * Marker attribute for fields that carries no data, for a property drawer.
 */
using System;
using UnityEngine;

namespace VeldeFen.Library
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ShowValueOnlyAttribute : PropertyAttribute
    {
    }
}
