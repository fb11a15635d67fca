/*
 * Holds a city row: the code and Uf are kept as given, while the Cidade setter stores the value
 * after RemoverAcentos and ToUpper.
 */
using System;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class Cidades
    {
        private string _cidade;

        public Cidades() { }
        public string CodCidade { get; set; }
        public string Cidade { get { return _cidade; } set { _cidade = value.RemoverAcentos().ToUpper(); } }
        public string Uf { get; set; }
    }

}
