namespace Camelot.Actions
{
    using UnityEngine;
    using System;

    internal interface IOptional
    {
        Type Get();
    }

    public enum Status { Ready, Running, Succeeded, Failed }
}
