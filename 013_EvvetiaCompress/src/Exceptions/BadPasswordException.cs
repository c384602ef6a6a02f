/*
 * Exception for a wrong archive password that keeps the underlying error as its inner exception.
 */
using System;

namespace Evvetia.Compress.Exceptions;

/// <summary>
/// Неверный пароль архива
/// </summary>
public class BadPasswordException : Exception
{
    public BadPasswordException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
