/*
 * Raw employee row; PessoaLista groups it with other rows sharing its Cpf, and Pessoa, Telefone
 * and Comissao read its fields.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Funcionario
    {
        public int Id_Funcionario { get; set; }
        public string Status { get; set; }
        public string Id_Cidade { get; set; }
        public string Cpf { get; set; }
        public string Nome { get; set; }
        public string Rg { get; set; }
        public string End_Cep { get; set; }
        public string End_Lograd { get; set; }
        public string End_Numero { get; set; }
        public string End_Comple { get; set; }
        public string End_Bairro { get; set; }
        /// <summary>
        /// A single area code used for both Fone and Celular.
        /// </summary>
        public string Ddd { get; set; }
        public string Fone { get; set; }
        public string Celular { get; set; }
        public string Email { get; set; }
        public DateTime Data_Nasct { get; set; }
        public string Apelido { get; set; }
        public string Observacao { get; set; }
        public Tb_Cidade_Sis CidadeSis { get; set; }
        public Tb_Func_Comissao Comissao { get; set; }
        /// <summary>
        /// Each role whose description starts with V or T adds a Pessoa type.
        /// </summary>
        public IEnumerable<Tb_Func_Papel> Papeis { get; set; }
    }
}
