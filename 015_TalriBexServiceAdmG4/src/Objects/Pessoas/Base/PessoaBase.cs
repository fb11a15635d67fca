/*
 * Abstract base for person records, with freely settable identity, document, address, phone and
 * contact fields plus derived views over them. The derived members are computed on every read, so
 * they always reflect the current field values.
 */
using System;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public abstract class PessoaBase : IPessoaBase, IDocumentoBase, ITelefoneBase, IEnderecoEletronicoBase
	{
		public string Codigo { get; set; }
		public bool Ativo { get; set; }
		public int Dia_De_Acerto { get; set; }
		public string Nome { get; set; }
		public string Comentario { get; set; }
		public string Nome_Fantasia { get; set; }
		public string Cpf { get; set; }
		public string Cnpj { get; set; }
		public string Ie { get; set; }

		/// <summary>
		/// The state registration UF is not stored on its own; it always mirrors the address UF.
		/// </summary>
		public string UfIe => Uf;

		public string Rg { get; set; }
		public string Doc_Uf { get; set; }
		public string Doc_Expedidor { get; set; }
		public string Suframa { get; set; }
		public string Cep { get; set; }
		public string Endereco { get; set; }
		public string Numero { get; set; }
		public string Bairro { get; set; }
		public string Cidade { get; set; }
		public string Complemento { get; set; }
		public string Pais { get; set; }
		public string Uf { get; set; }
		public string Telefone { get; set; }
		public string Celular { get; set; }
		public string Fax { get; set; }
		public string Contato { get; set; }
		public string Email { get; set; }
		public string Email_Boleto { get; set; }
		public string Http { get; set; }
		public DateTime Data_Nasc { get; set; }

		/// <summary>
		/// Requires street, district, city and UF; CEP and number may be empty because EnderecoBase
		/// supplies fallbacks for them.
		/// </summary>
		public bool EnderecoValido => 
			string.IsNullOrEmpty(Endereco) == false && 
			string.IsNullOrEmpty(Bairro) == false && 
			string.IsNullOrEmpty(Cidade) == false &&
			string.IsNullOrEmpty(Uf) == false;

		/// <summary>
		/// Each read builds a new EnderecoBase and repeats the city and country lookups.
		/// </summary>
		public EnderecoBase EnderecoPrincipal =>
			new EnderecoBase(Cep, Endereco, Numero, Bairro, Cidade, Complemento, Pais, Uf);

		/// <summary>
		/// Uses the CNPJ when it is non-empty and the CPF otherwise, then strips special
		/// characters.
		/// </summary>
		public string Documento => 
			(string.IsNullOrEmpty(Cnpj) == false ? Cnpj : Cpf).RetirarCaracterEspecial();
	}
}
