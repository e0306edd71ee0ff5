/*
 * Message-only exception that signals a failed update step.
 */
using System;

namespace NAppUpdate.Framework
{
    public class UpdateProcessFailedException : Exception
    {
        public UpdateProcessFailedException(string message)
            : base(message)
        {
        }
    }
}
