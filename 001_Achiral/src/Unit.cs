/*
 * Single-valued enum for a type argument that carries no information.
 */
using System;

namespace Achiral
{
    [Serializable]
    public enum Unit
    {
        Unit
    }
}
