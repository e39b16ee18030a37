/*
 * Stores, for a property drawer, the name of another property, a value to compare it with and an
 * optional fixed height; a field may carry several of these.
 */
using System;
using UnityEngine;

namespace VeldeFen.Library
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ShowIfAttribute : PropertyAttribute
    {
        public string propertyName { get; }
        public object valueToCompare { get; }
        public float fixedHeight { get; }

        public ShowIfAttribute(string propertyName, object valueToCompare)
        {
            this.propertyName = propertyName;
            this.valueToCompare = valueToCompare;
            // -1 marks that no fixed height was given.
            this.fixedHeight = -1;
        }

        public ShowIfAttribute(string propertyName, object valueToCompare, float fixedHeight) {
            this.propertyName = propertyName;
            this.valueToCompare = valueToCompare;
            this.fixedHeight = fixedHeight;
        }
    }
}
