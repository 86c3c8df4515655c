/*
 * Pairs a password with its hash bytes, with the Hash property marked as the data-annotation key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;

namespace Ralverio.PasswordTable
{
    [Serializable]
    [ComVisible(true)]
    public record PasswordHash(
        [property: Key]
        byte[] Hash,
        string Password);
}
