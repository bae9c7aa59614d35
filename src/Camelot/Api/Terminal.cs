/*
 * Declares Send, a delegate type that takes one format string and returns nothing.
 */
namespace Camelot.Api
{
    using Entities;
    using UnityEngine;

    public delegate void Send(string format);
}
