/*
 * Flat customer record with identification, a main address, a second address set prefixed Cob_,
 * and contact, credit and family fields. Pessoa.SetarPessoaCliente copies it into a Pessoa and
 * passes it to Documento, Email and Endereco, which interpret its raw strings.
 */
using System;

namespace TalriBex.ServiceRalnora.Objects.Pessoas
{
    public class Cliente
    {
        public string Codigo { get; set; }
        public string Situacao { get; set; }
        public string Nome { get; set; }
        public string Fantasia { get; set; }
        public string Contato { get; set; }
        public string Cnpj_Cnpf { get; set; }
        public string Ie_Rg { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        /// <summary>
        /// Endereco.SetarEnderecoCobrancaCliente builds the billing address from these Cob_ fields
        /// instead of the main ones.
        /// </summary>
        public string Cob_Endereco { get; set; }
        public string Cob_Numero { get; set; }
        public string Cob_Complemento { get; set; }
        public string Cob_Bairro { get; set; }
        public string Cob_Cidade { get; set; }
        public string Cob_Uf { get; set; }
        public string Cob_Cep { get; set; }
        public string Telefone { get; set; }
        public string Celular { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public decimal Limite_Credito { get; set; }
        public int Dia_De_Acerto { get; set; }
        public string Observacoes { get; set; }
        public DateTime Nascimento { get; set; }
        public string Pai { get; set; }
        public string Mae { get; set; }
        public string Conjuge { get; set; }
        public string Pais_Bacen { get; set; }
        public string Sexo { get; set; }
        public string IndIeDest { get; set; }

        public override string ToString() => $"{Codigo} - {Nome}";
    }
}
