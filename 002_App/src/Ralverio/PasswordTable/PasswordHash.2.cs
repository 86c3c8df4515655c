using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Ralverio.PasswordTable
{
    /// <summary>
    ///     Represents a password-hash-pair record
    /// </summary>
    /// <param name="Hash">Password hash</param>
    /// <param name="Password">Password</param>
    [Serializable]
    [ComVisible(true)]
    public record PasswordHash([property: Key] byte[] Hash, string Password);
}
