/*
 * Holds a person record: flags, name, image, calculation type, settlement day and notes;
 * collections of addresses, phones, documents, electronic addresses and vehicles; and optional
 * role parts such as client, supplier, employee, issuer and agreement, plus physical or legal
 * person detail. The constructor sets the five collections to empty lists, marks the person active
 * and sets DiaAcerto to 1, while the custom field and card network sequences stay null.
 */
using System.Collections.Generic;

using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
	public class Pessoa
	{
		/// <summary>
		/// The empty lists keep enumeration on a new instance from hitting null; because the
		/// properties are typed IEnumerable, adding items means replacing the sequence.
		/// </summary>
		public Pessoa()
		{
			Enderecos = new List<Endereco>();
			Telefones = new List<Telefone>();
			Documentos = new List<Documento>();
			EnderecosEletronicos = new List<EnderecoEletronico>();
			Veiculos = new List<Veiculo>();

			Ativo = true;
			DiaAcerto = 1;
		}

		public int Id { get; set; }

		public bool Ativo { get; set; }
		public int TipoCadastro { get; set; }

		public string Nome { get; set; }
		public byte[] Imagem { get; set; }
		public TipoCalculo TipoCalculo { get; set; }
		public int DiaAcerto { get; set; }
		public string Observacao { get; set; }

		public IEnumerable<Endereco> Enderecos { get; set; }
		public IEnumerable<Telefone> Telefones { get; set; }
		public IEnumerable<Documento> Documentos { get; set; }
		public IEnumerable<EnderecoEletronico> EnderecosEletronicos { get; set; }
		public IEnumerable<Veiculo> Veiculos { get; set; }

		public Cliente Cliente { get; set; }
		public int ClienteId { get; set; }

		public Fornecedor Fornecedor { get; set; }
		public int FornecedorId { get; set; }

		public Colaborador Colaborador { get; set; }
		public int ColaboradorId { get; set; }

		/// <summary>
		/// Emitente has no matching id property, unlike the other role parts.
		/// </summary>
		public Emitente Emitente { get; set; }

		public Convenio Convenio { get; set; }
		public int ConvenioId { get; set; }

		public int UsuarioId { get; set; }

		public Fisica Fisica { get; set; }
		public int FisicaId { get; set; }

		public Juridica Juridica { get; set; }
		public int JuridicaId { get; set; }

		public IEnumerable<InformacaoCampoPersonalizado> InformacoesCamposPersonalizados { get; set; }

		public IEnumerable<RedeAdministradoraCartao> RedesAdministradoraCartao { get; set; }
	}

	/// <summary>
	/// Names a card network and links back to its person by PessoaId.
	/// </summary>
	public class RedeAdministradoraCartao
	{
		public int Id { get; set; }
		public string Descricao { get; set; }
		public int PessoaId { get; set; }
	}
}
