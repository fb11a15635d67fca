/*
 * Holds a country with its Codigo and CodBacen as given; assigning Descricao stores the value
 * after RemoverAcentos, then upper-cases it.
 */
using TalriBex.Framework.Helpers;
using System;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class Paises
    {
        private string _descricao;

        public Paises() { }

        public string Codigo { get; set; }

        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value.RemoverAcentos().ToUpper(); }
        }

        public string CodBacen { get; set; }
    }
}
