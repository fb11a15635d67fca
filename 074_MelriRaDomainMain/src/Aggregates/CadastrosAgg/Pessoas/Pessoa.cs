/*
 * Models a person record whose optional client, supplier and carrier roles hang off it as
 * sub-objects, and whose contact data lives in a Carteira. The protected constructor validates the
 * name, the classification, the presence of a main address when any role is given, and that no two
 * custom fields share a type. It then normalizes image, observation and CPF and builds search
 * terms from name, CPF, phones, address, roles and vehicle plates. Derived properties work out the
 * tax indicators from Classificacao and the Carteira's IE state. ObterPessoaHistorico snapshots
 * the record, mostly through the subclass-supplied PessoaProxy, and Adicionar and Atualizar both
 * raise PersistiuPessoaEvent.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using IndicadorIcms = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.IndicadorIcms;
using NaoContribuinteClassificacao = MelriRa.Infrastructure.Crosscutting.Model.Classificacoes.NaoContribuinte;
using NaoContribuinteIe = MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario.NaoContribuinte;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
	/// <summary>
	/// Names the storage collection for person records.
	/// </summary>
	[CollectionName("Pessoas")]
	public abstract class Pessoa : Entity
	{
		#region Constructor
		/// <summary>
		/// Runs no validation and leaves every property at its default, so Nome, Carteira,
		/// Classificacao and the role objects may all be null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Pessoa()
		{
		}

		/// <summary>
		/// Order matters here: SetarNome adds name tokens first, and AdicionarInformacoesPesquisa
		/// runs only after Carteira, roles and custom fields are assigned, so their terms are
		/// included. Segmentacao and the fields set after it play no part in search.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Pessoa(string nome, Classificacao classificacao, bool naoProtestar, int diaAcerto = 0, byte[] imagem = null
			, string observacao = null, Carteira carteira = null, Cliente cliente = null, Fornecedor fornecedor = null,
			Transportadora transportadora = null, IEnumerable<Autorizacao> autorizacoes = null, 
			IEnumerable<ICampoPersonalizado> camposPersonalizado = null,
			string cpf = null, Segmentacao segmentacao = null, IEnumerable<CreditoServico> creditosServicos = null,
			bool podeReceberDoacaoCashback = false, IndicadorOperacaoConsumidorFinal indicadorOperacao = null,
			decimal percentualFunrural = 0, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
		{
			// Null becomes an empty array so the Length test below cannot throw; the empty array
			// is then turned into null.
			Imagem = imagem ?? new byte[] { };

			// Materialized once so the duplicate check and the later assignment see the same list
			// without enumerating the source twice.
			var camposPerson = camposPersonalizado.ToListEmptyWhenNull();

			// SetarNome throws unless the name has at least one character.
			SetarNome(nome);

			AssertionConcern.AssertArgumentNotNull(classificacao, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Classificacao), GetType().Name));

			// Any role requires a Carteira with an EnderecoPrincipal. The message names the first
			// role present, in the order cliente, fornecedor, transportadora. For example,
			// supplier plus carrier with no carteira produces the supplier message.
			AssertionConcern.AssertArgumentFalse((cliente.IsNotNull() || fornecedor.IsNotNull() || transportadora.IsNotNull()) && (carteira == null || carteira.EnderecoPrincipal == null),
				cliente.IsNotNull() ? "O endereço principal do cliente não foi informado." : fornecedor.IsNotNull() ? "O endereço principal do fornecedor não foi informado." : transportadora.IsNotNull() ? "O endereço principal da transportadora não foi informado." : "O endereço principal não foi informado.");

			// Groups the fields by TipoPersonalizado. Two fields whose types compare equal make
			// any group count exceed 1 and throw.
			AssertionConcern.AssertArgumentFalse(camposPerson.GroupBy(x => x.TipoPersonalizado).Any(x => x.Count() > 1), "Campos personalizados com tipo duplicado.");

			//Não salvar vetor vazio no banco.
			if(Imagem.Length == 0)
			{
				// Keeps an empty image out of storage; a missing image is represented by null,
				// never by a zero-length array.
				Imagem = null;
			}
			Classificacao = classificacao;
			// Empty observation text is stored as null, as IsEmptyUseNull's name indicates.
			Observacao = observacao.IsEmptyUseNull();
			DiaAcerto = diaAcerto;
			NaoProtestar = naoProtestar;

			// Only a carteira whose IsValid is true is kept; otherwise Carteira stays null.
			if(carteira != null && carteira.IsValid)
			{
				Carteira = carteira;
			}

			Cliente = cliente;
			Fornecedor = fornecedor;
			Transportadora = transportadora;
			// AdicionarCpf is virtual and called from this constructor, so an override runs before
			// the derived constructor's own body has executed.
			AdicionarCpf(cpf);

			// Empty or null collections leave the property null rather than an empty list. Readers
			// must null-check, as AdicionarInformacoesPesquisa does for CamposPersonalizado.
			var autorizacoesList = autorizacoes.ToListEmptyWhenNull();
			if(autorizacoesList.Any())
			{
				Autorizacoes = autorizacoesList;
			}

			var creditosServicosList = creditosServicos.ToListEmptyWhenNull();
			if(creditosServicosList.Any())
			{
				CreditosServicos = creditosServicosList;
			}

			if(camposPerson.Any())
			{
				CamposPersonalizado = camposPerson;
			}

			// Must follow the assignments above, because it reads CamposPersonalizado, Carteira
			// and the role properties.
			AdicionarInformacoesPesquisa();
			Segmentacao = segmentacao;
			PodeReceberDoacaoCashback = podeReceberDoacaoCashback;
			IndicadorOperacao = indicadorOperacao;
			PercentualFunrural = percentualFunrural;
		}
		#endregion

		#region ClassMethods
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void AdicionarCpf(string cpf)
		{
			// Strips every non-digit, so "123.456.789-09" becomes "12345678909". Null input is
			// first turned into a string by ToStringEmptyWhenNull.
			Cpf = Regex.Replace(HelperString.ToStringEmptyWhenNull(cpf), @"[^\d]", String.Empty);

			// A CPF with no digits is stored as null instead of an empty string.
			if(string.IsNullOrWhiteSpace(Cpf))
			{
				Cpf = null;
			}

			// The normalized digits-only form is what becomes searchable, so a search for the
			// masked text does not match this term.
			AdicionarInformacaoPesquisa(Cpf);
		}

		/// <summary>
		/// Adds search terms from custom fields, phones, main national address, role names and
		/// plates. It does not add Nome or Cpf; those come from SetarNome, AdicionarCpf or
		/// RecriarInformacoesPesquisa.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void AdicionarInformacoesPesquisa()
		{
			if(CamposPersonalizado.IsNotNull() && CamposPersonalizado.Any())
			{
				foreach(var campoPersonalizado in CamposPersonalizado)
				{
					// String.Split() with no arguments splits on whitespace, so each word of a
					// field's search text becomes a separate term.
					AdicionarInformacaoPesquisa(campoPersonalizado.InformacaoPesquisa.Split());
				}
			}

			// Fixed phones are compacted into one term after RemoverParanteses and space removal.
			// Any missing link in the Carteira chain yields null.
			AdicionarInformacaoPesquisa(Carteira?.TelefonePrincipal?.Numero.RemoverParanteses().Replace(" ", ""));
			AdicionarInformacaoPesquisa(Carteira?.TelefoneComercial?.Numero.RemoverParanteses().Replace(" ", ""));
			AdicionarInformacaoPesquisa(Carteira?.TelefoneResidencial?.Numero.RemoverParanteses().Replace(" ", ""));
			AdicionarInformacaoPesquisa(Carteira?.TelefoneWhatsApp?.Numero.RemoverParanteses().Replace(" ", ""));

			if(Carteira?.Celulares != null && Carteira.Celulares.Any())
			{
				foreach(var telefoneMovel in Carteira.Celulares)
				{
					// Mobile numbers are split on whitespace instead of being compacted, so a
					// number with spaces yields several terms.
					AdicionarInformacaoPesquisa(telefoneMovel?.Numero.Split());
				}
			}

			AdicionarInformacaoPesquisa(Carteira?.EnderecoPrincipalNacional?.Bairro);
			AdicionarInformacaoPesquisa(Carteira?.EnderecoPrincipalNacional?.Municipio.Nome.Split());
			AdicionarInformacaoPesquisa(Carteira?.EnderecoPrincipalNacional?.Municipio.Uf.Nome.Split());
			AdicionarInformacaoPesquisa(Carteira?.EnderecoPrincipalNacional?.ToString());

			// Literal role words let a plain search for "Cliente", "Fornecedor" or
			// "Transportadora" match people holding that role.
			if(Cliente != null)
			{
				AdicionarInformacaoPesquisa("Cliente");
			}

			if(Fornecedor != null)
			{
				AdicionarInformacaoPesquisa("Fornecedor");
			}

			if(Transportadora != null)
			{
				AdicionarInformacaoPesquisa("Transportadora");
			}

			if(Carteira?.Veiculos?.Any() == true)
			{
				// ForEach here is MoreLinq's; each vehicle plate is added as it is.
				Carteira.Veiculos.ForEach(x => AdicionarInformacaoPesquisa(x.Placa));
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Supplied by each subclass; ObterPessoaHistorico reads almost every snapshot field
		/// through it.
		/// </summary>
		public abstract IPessoaProxy PessoaProxy { get; }

		public virtual string Nome { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual byte[] Imagem { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual string Observacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual int DiaAcerto { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual bool NaoProtestar { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual decimal PercentualFunrural { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual Carteira Carteira { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual Cliente Cliente { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual Fornecedor Fornecedor { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

		/// <summary>
		/// Propriedade utilizada para identificar se a pessoas é transportadora.
		/// </summary>
		public virtual Transportadora Transportadora { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual Classificacao Classificacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual IndicadorOperacaoConsumidorFinal IndicadorOperacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual IEnumerable<Autorizacao> Autorizacoes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual IEnumerable<CreditoServico> CreditosServicos { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual IEnumerable<ICampoPersonalizado> CamposPersonalizado { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		public virtual Segmentacao Segmentacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		/// <summary>
		/// In this class it is always empty. Derived types can override it, and CpfCnpjFormatado,
		/// PessoaBoletoProxy and DigiWebExternalCode all read it.
		/// </summary>
		public virtual string CpfCnpj { [MethodImpl(MethodImplOptions.NoInlining)] get; } = string.Empty;

		/// <summary>
		/// Propriedade com a finalidade de identificar se a pessoa é do tipo transportadora.
		/// </summary>
		public virtual bool IsTransportadora { [MethodImpl(MethodImplOptions.NoInlining)] get => Transportadora.IsNotNull(); }

		/// <summary>
		/// Propriedade que especifica se a pessoa em questão é uma pessoa física.
		/// </summary>
		public virtual bool IsFisica { [MethodImpl(MethodImplOptions.NoInlining)] get => this.Is<Fisica>(); }

		/// <summary>
		/// Propriedade que espeficia se a pessoa em questão é uma pessoa juridica.
		/// </summary>
		public virtual bool IsJuridica { [MethodImpl(MethodImplOptions.NoInlining)] get => this.Is<Juridica>(); }

		/// <summary>
		/// Propriedade que espeficia se a pessoa em questão é estrangeira.
		/// </summary>
		public virtual bool IsEstrangeiro { [MethodImpl(MethodImplOptions.NoInlining)] get => this.Is<Estrangeiro>(); }
		/// <summary>
		/// Separate from CpfCnpj: holds digits only, or null, as set by AdicionarCpf.
		/// </summary>
		public virtual string Cpf { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

		/// <summary>
		/// Propriedade do tipo booleana utilizada para obter a informação se a pessoa possibilita receber doações cashback.
		/// </summary>
		public virtual bool PodeReceberDoacaoCashback { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
		/// <summary>
		/// Chooses a mask by case: blank gives empty; Fisica or 11 characters gives the CPF mask;
		/// all digits gives the CNPJ mask; anything else goes to AplicarMascaraCpfCpnj.
		/// </summary>
		public virtual string CpfCnpjFormatado
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if(string.IsNullOrWhiteSpace(CpfCnpj))
				{
					return string.Empty;
				}

				ulong num;
				if(IsFisica || CpfCnpj.Length == 11)
				{
					// Converting to ulong drops leading zeros and the format string restores them.
					// For example, "01234567890" becomes 1234567890, which formats as
					// "012.345.678-90".
					num = Convert.ToUInt64(CpfCnpj);
					return num.ToString(@"000\.000\.000\-00");
				}

				if(CpfCnpj.All(char.IsDigit))
				{
					num = Convert.ToUInt64(CpfCnpj);
					// Any all-digit value that is not 11 long gets the 14-digit CNPJ mask, padded
					// with zeros. For example, "12345678000195" becomes "12.345.678/0001-95".
					return num.ToString(@"00\.000\.000\/0000\-00");
				}

				return AplicarMascaraCpfCpnj(CpfCnpj);
			}
		}
		#endregion

		#region Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string AplicarMascaraCpfCpnj(string dado)
		{
			// Only 14-character values are masked; anything else, including null, is returned
			// unchanged.
			if(string.IsNullOrWhiteSpace(dado) || dado.Length != 14)
			{
				return dado;
			}

			// Slices 2-3-3-4-2 characters regardless of content, e.g. "AB345678000195" becomes
			// "AB.345.678/0001-95".
			return string.Format("{0}.{1}.{2}/{3}-{4}", dado.Substring(0, 2), dado.Substring(2, 3), dado.Substring(5, 3), dado.Substring(8, 4), dado.Substring(12, 2));
		}

		/// <summary>
		/// Método utilizado para setar as propriedades referente ao vendedor e ao técnico
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarVendedor(Pessoa pessoa)
		{
			// Copies the other person's client vendedor reference into this client. Nothing
			// happens unless both have a Cliente. A null pessoa throws on the property access.
			if(pessoa.Cliente.IsNotNull())
			{
				Cliente?.SetarVendedorReferencia(pessoa.Cliente.VendedorReferencia);
			}

			return this;
		}
		/// <summary>
		/// Método utilizado para setar a propriedade de segmentação
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetarSegmentacao(Segmentacao segmentacao)
		{
			Segmentacao = segmentacao;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarVendedor(IEnumerable<Pessoa> vendedores)
		{
			// Only a person with a Cliente is affected; the method returns this for chaining.
			Cliente?.PreencherVendedores(vendedores);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarTransportadora(IEnumerable<Pessoa> transporadoras)
		{
			Cliente?.PreencherTransportadoras(transporadoras);
			return this;
		}

		/// <summary>
		/// Método utilizado para setar a transportadora do cliente.
		/// </summary>
		/// <param name="pessoa">Objeto do tipo pessoa que representa a transportadora.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarTransportadora(Pessoa pessoa)
		{
			if(pessoa.Cliente.IsNotNull())
			{
				Cliente?.SetarTransportadoraReferencia(pessoa.Cliente.TransportadoraReferencia);
			}

			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetAsFornecedor()
		{
			// Idempotent: an existing Fornecedor is kept. The "Fornecedor" search term is not
			// added here, only by a later RecriarInformacoesPesquisa.
			if(Fornecedor == null)
			{
				Fornecedor = new Fornecedor();
			}

			return this;
		}

		/// <summary>
		/// Método utilizado para a obtenção do indicador de operação consumidor final.
		/// </summary>
		public virtual IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// A Codigo of -1 means the indicator is derived below. A null IndicadorOperacao
				// gives a null Codigo, which is not equal to -1, so null is returned as it is.
				if(IndicadorOperacao?.Codigo != -1)
				{
					return IndicadorOperacao;
				}

				// Non-contributors and rural producers, whether individual or company, are treated
				// as final consumers; every other classification is Normal.
				if(Classificacao.Is<NaoContribuinteClassificacao>() || Classificacao.Is<ProdutorRuralPessoaFisica>() || Classificacao.Is<ProdutorRuralPessoaJuridica>())
				{
					return new ConsumidorFinal();
				}

				return new Normal();
			}
		}

		/// <summary>
		/// Método utilizado para a obtenção do indicador de ie destinatário.
		/// </summary>
		public virtual IndicadorIeDestinatario IndicadorIeDestinatario
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Foreigners, non-contributors and people without a Carteira are decided first.
				// This also guarantees Carteira is non-null for the tests below.
				if(IsEstrangeiro || Classificacao.Is<NaoContribuinteClassificacao>() || Carteira.IsNull())
				{
					return new NaoContribuinteIe();
				}

				// Rural producers follow their own IE rules: exempt IE gives exempt, no IE gives
				// non-contributor, and an IE gives contributor at the next test.
				var produtorRural = Classificacao.Is<ProdutorRuralPessoaJuridica>() || Classificacao.Is<ProdutorRuralPessoaFisica>();

				if(Carteira.TemIeIsento && produtorRural)
				{
					return new ContribuinteIsentoIcms();
				}

				if(Carteira.NaoPossuiIe && produtorRural)
				{
					return new NaoContribuinteIe();
				}

				// A real IE makes a contributor only for these classifications. For example, a
				// Contribuinte with an exempt IE skips this test and becomes
				// ContribuinteIsentoIcms below.
				if(Carteira.TemIe && (Classificacao.Is<Contribuinte>() || Classificacao.Is<Industria>() || Classificacao.Is<ContribuinteSimplesNacional>()
					|| Classificacao.Is<IndustriaSimplesNacional>() || produtorRural))
				{
					return new ContribuinteIcms();
				}

				// IndustriaSimplesNacional without an IE still lands here as exempt.
				if(Carteira.TemIeIsento || Classificacao.Is<IndustriaSimplesNacional>())
				{
					return new ContribuinteIsentoIcms();
				}

				return new NaoContribuinteIe();
			}
		}

		/// <summary>
		/// Método utilizado para obter o indicador de ICMS do arquivo Fortes Fiscal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IndicadorIcms ObterIndicardoIcmsArquivoFortesFiscal()
		{
			// Unlike IndicadorIeDestinatario, rural producers are always non-contributors here
			// whatever their IE. IndustriaSimplesNacional with an IE falls through to
			// ContribuinteIsento.
			if(IsEstrangeiro || Classificacao.Is<NaoContribuinteClassificacao>() || Classificacao.Is<ProdutorRuralPessoaFisica>() || Classificacao.Is<ProdutorRuralPessoaJuridica>())
			{
				return IndicadorIcms.NaoContribuinte;
			}

			if(Carteira.TemIe && (Classificacao.Is<Contribuinte>() || Classificacao.Is<Industria>() || Classificacao.Is<ContribuinteSimplesNacional>()))
			{
				return IndicadorIcms.Contribuinte;
			}

			if(Carteira.TemIeIsento || Classificacao.Is<IndustriaSimplesNacional>())
			{
				return IndicadorIcms.ContribuinteIsento;
			}

			return IndicadorIcms.NaoContribuinte;
		}

		/// <summary>
		/// Método utilizado para obter a inscrição com o código correto que será passado através do layout de nf-e.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string ObterIe()
		{
			// Returns an IE number only when the destination indicator is ContribuinteIcms, so an
			// exempt IE yields null. That indicator is never produced with a null Carteira, so
			// Carteira is non-null below.
			if(IndicadorIeDestinatario.Is<ContribuinteIcms>() == false)
			{
				return null;
			}

			var ie = Carteira.Ie;

			return ie?.Numero;
		}

		public virtual IPessoaBoletoProxy PessoaBoletoProxy
		{
			// Built anew on each access. The boleto address is null when there is no Carteira.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => PessoaBoletoProxyFactory.Init().SetarDocumento(CpfCnpj)
			.SetarNome(Nome)
			.SetarEnderecoBoleto(Carteira?.EnderecoBoletoProxy)
			.SetarNaoProtestar(NaoProtestar)
			.Criar();
		}
		#region IPessoaProxy

		/// <summary>
		/// Builds a new snapshot on every call. The casts on proxy members throw
		/// InvalidCastException if a subclass returns another type. Emitente and Juridica-only
		/// fields come from the private helpers below, which return defaults for other types. The
		/// carrier flag and RNTRC are read from this object directly, with an empty RNTRC when
		/// there is no Carteira.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PessoaHistorico ObterPessoaHistorico()
			=> PessoaHistoricoFactory.Init()
			.SetarTipoPessoa(PessoaProxy.TipoPessoa)
			.SetarPessoaReferencia(PessoaProxy.Id)
			.SetarNome(PessoaProxy.Nome)
			.SetarNomeFantasia(PessoaProxy.NomeFantasia)
			.SetarDocumento(PessoaProxy.Documento)
			.SetarCnae(PessoaProxy.Cnae)
			.SetarRg(RGFactory.Init()
						.SetarNumero(PessoaProxy.RgNumero)
						.SetarOrgaoEmissor(PessoaProxy.RgOrgaoExpedidor)
						.SetarUF(UFValueObjectService.ObterPorCodigoIbge(PessoaProxy.RgCodigoIbgeUf))
						.SetarDataExpedicao(PessoaProxy.RgDataExpedicao)
						.Criar())
			.SetarIe(PessoaProxy.Ie)
			.SetarSuframa(PessoaProxy.Suframa)
			.SetarRegistroMunicipal(PessoaProxy.RegistroMunicipal)
			.SetarRegistroMunicipalFisica(PessoaProxy.RegistroMunicipalFisica)
			.SetarRegimeTributario((RegimeTributario)PessoaProxy.RegimeTributario)
			.SetarRamoAtividade((RamoAtividade)PessoaProxy.RamoAtividade)
			.SetarIsMatriz(PessoaProxy.IsMatriz)
			.SetarPontoDeVenda((PontoDeVenda)PessoaProxy.PontoDeVenda)
			.SetarClassificacao((Classificacao)PessoaProxy.Classificacao)
			.SetarIndicadorOperacaoConsumidorFinal((IndicadorOperacaoConsumidorFinal)PessoaProxy.IndicadorOperacaoConsumidorFinal)
			.SetarIndicadorIeDestinatario((IndicadorIeDestinatario)PessoaProxy.IndicadorIeDestinatario)
			.SetarEnderecoPrincipal(ObterEnderecoHistorico((IEnderecoProxy)PessoaProxy.EnderecoPrincipal))
			.SetarEnderecoEntrega(ObterEnderecoHistorico((IEnderecoProxy)PessoaProxy.EnderecoEntrega))
			.SetarEmailPrincipal(PessoaProxy.EmailPrincipal)
			.SetarEmailOrcamento(PessoaProxy.EmailOrcamento)
			.SetarEmailsNfe(PessoaProxy.EmailsNfe)
			.SetarEmailsOrcamento(PessoaProxy.EmailsOrcamento)
			.SetarEmailsPedidoVenda(PessoaProxy.EmailsPedidoVenda)
			.SetarEmailsOrdemServico(PessoaProxy.EmailsOrdemServico)
			.SetarEmailsPedidoCompra(PessoaProxy.EmailsPedidoCompra)
			.SetarCelulares(PessoaProxy.Celulares)
			.SetarTelefonPrincipal(PessoaProxy.TelefonePrincipal)
			.SetarVendedor(ObterColaboradorHistorico<VendedorHistorico>((IColaboradorProxy)PessoaProxy.Vendedor))
			.SetarTecnico(ObterColaboradorHistorico<TecnicoHistorico>((IColaboradorProxy)PessoaProxy.Tecnico))
			.SetarClienteHistorico(ObterClienteHistorico((IClienteProxy)PessoaProxy.Cliente))
			.SetarConvenio(ObterConvenioHistorico((IConvenioProxy)PessoaProxy.Convenio))
			.SetarAdministradoraCartao(ObterAdministradoraCartaoHistorico())
			.SetarTransportadora(Transportadora.IsNotNull())
			.SetarRntrc(Carteira?.RNTRC ?? string.Empty)
			.SetarIncentivadorCultural(ObterPropriedadeIncentivadorCultural())
			.SetarRegimeEspecialTributacao(ObterPropriedadeRegimeEspecialTributacao())
			.SetarRegimeApuracaoTributacao(ObterPropriedadeRegimeApuracaoTributacao())
			.SetarHabilitadoMei(PessoaProxy.HabilitadoMei)
			.SetarLocalidadeDistrito(ObterPropriedadeLocalidadeDistrito())
			.SetarSitePrincipal(PessoaProxy.SitePrincipal)
			.SetarTelefoneWhatsApp(PessoaProxy.TelefoneWhatsApp)
			.SetarIdEntidade(ObterPropriedadeIdEntidade())
			.SetarPercentualFunrural(PessoaProxy.PercentualFunrural)
			.Criar();

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ClienteHistorico ObterClienteHistorico(IClienteProxy clienteProxy)
		{
			// A missing client proxy gives a null client snapshot, not an empty one.
			if(clienteProxy.IsNull())
			{
				return null;
			}

			return ClienteHistoricoFactory.Init()
				.SetarLimiteCredito(clienteProxy.LimiteCredito)
				.SetarDiasContatoPosVenda(clienteProxy.DiasContatoPosVenda)
				.SetarPercentualRetencaoIr(clienteProxy.PercentualRetencaoIr)
				.Criar();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ConvenioHistorico ObterConvenioHistorico(IConvenioProxy convenioProxy)
		{
			// No convenio proxy gives no convenio snapshot.
			if(convenioProxy.IsNull())
			{
				return null;
			}

			return ConvenioHistoricoFactory.Init()
				.SetarDesconto(convenioProxy.Desconto)
				.SetarTipoDesconto(convenioProxy.TipoDesconto)
				.Criar();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ObterPropriedadeIncentivadorCultural()
		{
			// Only Emitente carries this flag; every other person reports false.
			switch (this)
			{
				case Emitente emitente:
					return emitente.IncentivadorCultural;
				default:
					return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private RegimeEspecialTributacao ObterPropriedadeRegimeEspecialTributacao()
		{
			switch (this)
			{
				case Emitente emitente:
					return emitente.RegimeEspecialTributacao;
				default:
					// The literal 0 converts implicitly to the enum, giving its zero value for
					// non-emitters.
					return 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ObterPropriedadeRegimeApuracaoTributacao()
		{
			switch (this)
			{
				case Emitente emitente:
					return emitente.RegimeApuracaoTributacao;
				default:
					return 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private AdministradoraCartaoHistorico ObterAdministradoraCartaoHistorico()
		{
			switch(this)
			{
				case Juridica juridica:
					// Null both for non-Juridica types and for a Juridica without an
					// AdministradoraCartao.
					return juridica.AdministradoraCartao?.AdministradoraCartaoHistorico;
				default:
					return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private T ObterColaboradorHistorico<T>(IColaboradorProxy colaboradorProxy) where T : ColaboradorHistorico
		{
			if(colaboradorProxy.IsNull())
			{
				// For the reference types T allows, default(T) is null.
				return default(T);
			}

			return ColaboradorHistoricoFactory.Init()
				.SetarPercentualComissao(colaboradorProxy.PercentualComissao)
				.SetarRegiaoAtuacao(colaboradorProxy.RegiaoAtuacao)
				.SetarTipoComissao(colaboradorProxy.Comissao)
				.SetarBaseCalculoComissao(colaboradorProxy.BaseCalculoComissao)
				.SetarComissaoSubsidiada(colaboradorProxy.SomenteComissaoSubsidiada)
				.Criar<T>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private EnderecoHistorico ObterEnderecoHistorico(IEnderecoProxy enderecoProxy)
		{
			// A null address proxy gives a null address snapshot, so a missing delivery address
			// stays null.
			if(enderecoProxy.IsNull())
			{
				return null;
			}

			return EnderecoHistoricoFactory.Init()
				.SetarLogradouro(enderecoProxy.Logradouro)
				.SetarNumero(enderecoProxy.Numero)
				.SetarComplemento(enderecoProxy.Complemento)
				.SetarBairro(enderecoProxy.Bairro)
				.SetarMunicipio(enderecoProxy.Municipio)
				.SetarCEP(enderecoProxy.Cep)
				.SetarCodigoPostal(enderecoProxy.CodigoPostal)
				.SetarPais(enderecoProxy.Pais)
				.SetarCnpjRecebedor(enderecoProxy.CnpjRecebedor)
				.SetarIeRecebedor(enderecoProxy.IeRecebedor)
				.Criar();
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarNome(string nome)
		{
			// Rejects names shorter than one character. GetType().Name puts the concrete subclass
			// name in the message.
			AssertionConcern.AssertArgumentLength(nome, 1, int.MaxValue,
				string.Format(Messages.exception_Invalido, nameof(Nome), GetType().Name));

			// The old name's words are removed before replacement so they stop matching. On the
			// first call Nome is null, and null is passed.
			RemoverInformacaoPesquisa(Nome?.Split());

			Nome = nome;

			// Each whitespace-separated word becomes a term, e.g. "Maria da Silva" becomes
			// "Maria", "da" and "Silva".
			this.AdicionarInformacaoPesquisa(Nome.Split());
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarTabelaPreco(IEnumerable<TabelaPreco> tabelasPreco)
		{
			Cliente?.Preencher(tabelasPreco);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarFormaPagamento(IEnumerable<FormaPagamento> formasPagamento)
		{
			Cliente?.Preencher(formasPagamento);
			// Client and supplier roles receive the same list; either may be absent.
			Fornecedor?.Preencher(formasPagamento);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarImagem(byte[] imagem)
		{
			// Unlike the constructor, an empty array is stored as given, not turned into null.
			Imagem = imagem;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string ObterEndereco()
		{
			// Prefers the national main address text, falls back to the generic main address text,
			// and otherwise returns empty, never null.
			string endereco = Carteira?.EnderecoPrincipalNacional?.ToText ?? Carteira?.EnderecoPrincipal?.ToText;

			if(endereco == null)
			{
				endereco = string.Empty;
			}

			return endereco;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa AtualizarCpf(string cpf)
		{
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarItensCreditoDebito(IEnumerable<ItemCreditoDebitoCliente> itensCreditoDebito)
		{
			// With no Cliente the whole call, argument included, is skipped, so the filter never
			// runs. Otherwise only items whose PessoaReferencia equals this Id are passed on.
			Cliente?.Preencher(itensCreditoDebito.Where(x=>x.PessoaReferencia.Equals(Id)));
			return this;
		}

		/// <summary>
		/// Método utilizado para setar o item de credito e débito do cashback na propriedade do cliente.
		/// </summary>
		/// <param name="itensCreditoDebitoCashback">Propriedade do tipo enumeravel do item de credito e débito do cashback.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa SetarItensCreditoDebitoCashback(IEnumerable<ItemCreditoDebitoCashback> itensCreditoDebitoCashback)
		{
			// Same filtering as the credit/debit overload, applied to cashback items.
			Cliente?.Preencher(itensCreditoDebitoCashback.Where(x => x.PessoaReferencia.Equals(Id)));
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string ObterNumeroContatoWhatsApp()
		{
			// Priority is the WhatsApp number, then the first mobile, then the main phone. Empty
			// strings are skipped for the first two, but the main phone is returned as it is,
			// possibly empty or null.
			if(Carteira == null)
			{
				return null;
			}

			if(!string.IsNullOrEmpty(Carteira.TelefoneWhatsApp?.Numero))
			{
				return Carteira.TelefoneWhatsApp.Numero;
			}

			var telefoneMovel = Carteira.Celulares?.FirstOrDefault();

			if(!string.IsNullOrEmpty(telefoneMovel?.Numero))
			{
				return telefoneMovel.Numero;
			}

			return Carteira.TelefonePrincipal?.Numero;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Pessoa RecriarInformacoesPesquisa()
		{
			// Clears every term and rebuilds. Nome and Cpf are re-added explicitly because
			// AdicionarInformacoesPesquisa does not cover them. Call this after changing roles,
			// the Carteira or custom fields.
			LimparInformacoesPesquisa();
			AdicionarInformacoesPesquisa();
			AdicionarInformacaoPesquisa(Nome.Split());
			AdicionarInformacaoPesquisa(Cpf);

			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TipoPessoa ObterTipo()
		{
			// The order of tests decides the result when a type matches more than one; Matriz or
			// Filial always map to Emitente.
			if(this is Matriz || this is Filial)
			{
				return TipoPessoa.Emitente;
			}
			else if(this is Fisica)
			{
				return TipoPessoa.Fisica;
			}
			else if(this is Juridica)
			{
				return TipoPessoa.Juridica;
			}
			else if(this is Estrangeiro)
			{
				return TipoPessoa.Estrangeira;
			}
			else
			{
				return TipoPessoa.Desconhecida;
			}
		}

		/// <summary>
		/// Método responsável por atualizar as informações do mobile.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void AtualizarClienteMobile(Pessoa clienteMobile)
		{
			// Updates the existing client's seller and price table references from the mobile
			// copy, or creates a client from them. clienteMobile.Cliente must be non-null on both
			// paths.
			if(Cliente.IsNotNull())
			{
				Cliente.SetarVendedorReferencia(clienteMobile.Cliente.VendedorReferencia);
				Cliente.SetarTabelaPrecoReferencia(clienteMobile.Cliente.TabelaPrecoReferencia);
			}
			else
			{
				// The references are passed to the factory as strings, with default values
				// becoming empty strings.
				Cliente = ClienteFactory.Init().SetarVendedorReferencia(clienteMobile.Cliente.VendedorReferencia.ToStringEmptyWhenDefault()).SetarTabelaPrecoReferencia(clienteMobile.Cliente.TabelaPrecoReferencia.ToStringEmptyWhenDefault()).Criar();
			}
		}

		/// <summary>
		/// Propriedade que obtém o identificador da pessoa.
		/// </summary>
		/// <returns>Identificador da pessoa</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ObterPropriedadeIdEntidade()
		{
			switch (this)
			{
				case Emitente emitente:
					// Only emitters have an entity id; every other person yields 0.
					return emitente.IdEntidade;
				default:
					return 0;
			}
		}

		/// <summary>Propriedade que obtém a localidade do distrito.</summary>
		/// <returns>enum do tipo LocalidadeDistrito.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LocalidadeDistrito ObterPropriedadeLocalidadeDistrito()
		{
			switch (this)
			{
				case Emitente emitente:
					return emitente.LocalidadeDistrito;
				default:
					// Non-emitters get the enum's zero value.
					return 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Adicionar()
		{
			// Insert and update raise the same event type, so handlers cannot tell them apart by
			// type.
			DomainEvent.Raise(new PersistiuPessoaEvent(this));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Atualizar()
		{
			DomainEvent.Raise(new PersistiuPessoaEvent(this));
		}
		#endregion

		#region ComplementoUI

		public virtual string DigiWebExternalCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => HelperString.CopiarTexto(string.Format("{0}{1}", HelperString.RemoveCaracteresAlfanumerico(CpfCnpj), Carteira?.Ie?.Numero), 24);
		}

		public virtual bool PessoaSemTipoCadastro
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Cliente == null && Fornecedor == null && Transportadora == null;
		}
		#endregion

	}
}
