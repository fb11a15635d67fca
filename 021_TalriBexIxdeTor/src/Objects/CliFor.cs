/*
 * Plain record of settable properties with no logic. PessoaService reads rows of it through
 * CliForQuery and keeps only those whose Nome is not null or empty.
 */
using System;

namespace TalriBex.IxdeTor.Objects
{
    public class CliFor
    {
        public string Registro { get; set; }
        /// <summary>
        /// Nullable, so a record can hold no value at all as well as true or false.
        /// </summary>
        public bool? Ativo { get; set; }
        public string Nome { get; set; }
        public string Contato { get; set; }
        public string Ie { get; set; }
        public string Cgc { get; set; }
        public string Endere { get; set; }
        public string Comple { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public string Cep { get; set; }
        public string Fone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Obs { get; set; }
        public string Celular { get; set; }
        public double Credito { get; set; }
        public string CLIFOR { get; set; }
        public DateTime DataNas { get; set; }
    }
}
