/*
 * Seal record holding a number and the date it was applied, both set once through the constructor
 * without checks.
 */
using System;

namespace TalriBex.Framework.Models.Cadastros.Bombas.Objects
{
    public class Lacre
    {
        public Lacre(string numero, DateTime dataAplicacao)
        {
            Numero = numero;
            DataAplicacao = dataAplicacao;
        }

        public string Numero { get; private set; }
        public DateTime DataAplicacao { get; private set; }

    }
}
