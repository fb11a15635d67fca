/*
 * Marker attribute that keeps no state from its tipoCadastro argument and exposes no properties.
 */
using System;

namespace TalriBex.Framework.Attributes
{
    public class ConverterAttribute : Attribute
    {
        public ConverterAttribute(string tipoCadastro)
        {
        }
    }
}
