/*
 * Exception whose only constructor takes the message text and passes it to Exception.
 */
using System;

namespace Otus.Infraestrutura.Exceptions
{
    public class CredenciaisInvalidasException : Exception
    {
        public CredenciaisInvalidasException(string message) : base(message)
        { }
    }
}
