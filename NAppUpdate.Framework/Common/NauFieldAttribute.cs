/*
 * Marks a property with an alias, a description and whether the property is required; the
 * constructor fixes all three, and they are read-only afterwards.
 */
using System;

namespace NAppUpdate.Framework.Common
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NauFieldAttribute : Attribute
    {
        public NauFieldAttribute(string alias, string description, bool isRequired)
        {
            Alias = alias;
            Description = description;
            IsRequired = isRequired;
        }

        public string Alias { get; private set; }
        public string Description { get; private set; }
        public bool IsRequired { get; private set; }
    }
}
