/*
 * Attribute that records one integer, given at construction, in its read-only Valor property.
 */
using System;

namespace TalriBex.Framework.Attributes
{
    public class LengthAttribute : Attribute
    {
        public int Valor { get; }

        public LengthAttribute(int valor)
        {
            Valor = valor;
        }
    }
}
