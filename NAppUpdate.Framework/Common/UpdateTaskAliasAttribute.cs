/*
 * Attaches one alias string to a class; the constructor sets it once, and it is read-only
 * afterwards.
 */
using System;

namespace NAppUpdate.Framework.Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UpdateTaskAliasAttribute : Attribute
    {
        public UpdateTaskAliasAttribute(string alias)
        {
            Alias = alias;
        }

        public string Alias { get; private set; }
    }
}
