/*
 * Raw client row from which Pessoa, Telefone and the other parts read their values.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Cliente
    {
        public int Id_Cliente { get; set; }
        public DateTime Dt_Cadastro { get; set; }
        public string Nome { get; set; }
        public string End_Cep { get; set; }
        public string End_Numero { get; set; }
        public string End_Lograd { get; set; }
        public string End_Bairro { get; set; }
        public string End_Comple { get; set; }
        public string Contato { get; set; }
        /// <summary>
        /// Read by Pessoa: a value starting with A in any case, or null, makes the person active.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Converted with ToDecimal into Pessoa.LimiteDeCredito.
        /// </summary>
        public double Limite { get; set; }
        public string Email_Cont { get; set; }
        public string Email_Nfe { get; set; }
        public string Ddd_Resid { get; set; }
        public string Fone_Resid { get; set; }
        public string Ddd_Comer { get; set; }
        public string Fone_Comer { get; set; }
        public string Ddd_Celul { get; set; }
        public string Fone_Celul { get; set; }
        public string Ddd_Fax { get; set; }
        public string Fone_Fax { get; set; }
        public string Id_Cidade { get; set; }
        public string Id_Pais { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Null when the client is not an individual; PessoaLista then skips it in the CPF list.
        /// </summary>
        public Tb_Cli_Pf Fisica { get; set; }
        public Tb_Cli_Pj Juridica { get; set; }
        public Tb_Cli_Adicional Adicional { get; set; }
        public IEnumerable<Tb_Cli_End_Cmpl> EnderecosComplemento { get; set; }
        public Tb_Cidade_Sis CidadeSis { get; set; }
        /// <summary>
        /// Any entry here turns the client into a card administrator in Pessoa.
        /// </summary>
        public IEnumerable<Tb_Cartao_Administradora> AdmsCartao { get; set; }
    }
}
