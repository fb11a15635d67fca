/*
 * Represents a typed-in incoming fiscal document item for a service, extending the incoming-item
 * base with municipal ISS tax data, IBGE municipality codes for where the service occurred and
 * where tax is due, a municipal tax code and a fiscal operation. The tax type and rate are read
 * through the ISS object, and that object is linked back to this item on every read. TotalDeducoes
 * combines PIS and COFINS values with the INSS, CSLL, IRRF and CPP amounts carried by the ISS.
 * Retained ISS is added only above a threshold.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
	public class ItemDocumentoFiscalEntradaServicoDigitado : ItemDocumentoFiscalEntradaDigitado, IItemDocumentoFiscalServico
	{
		private IISS _iss;

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public ItemDocumentoFiscalEntradaServicoDigitado(decimal quantidade,
			decimal precoUnitario, decimal descontoDigitado, decimal descontoProporcional,
			decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, DateTime dataHora, string observacao,
			ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, IPISCOFINS pis,
			IPISCOFINS cofins, decimal frete, decimal seguro, decimal total,
			decimal totalBruto, bool cancelado, int codigoIbgeMunicipioOcorrencia, int codigoIbgeMunicipioIncidencia, IISS iss,
			OperacaoFiscal operacaoFiscal, string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes, string numeroPedidoCompra,
			string numeroItemPedidoCompra, string codigoTributacaoMunicipio, PessoaHistorico empresa, PessoaHistorico destinatario,
			string descritivoConcatenado, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao) : base(quantidade,
				precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado,
				outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, pis,
				cofins, frete, seguro, total,
				totalBruto, cancelado, observacaoDigitada, autorizacoes, numeroPedidoCompra,
				numeroItemPedidoCompra, empresa, destinatario, percentualReformaTributaria, segmentacao)
		{
			ISS = iss;
			OperacaoFiscal = operacaoFiscal;
			CodigoIbgeMunicipioOcorrencia = codigoIbgeMunicipioOcorrencia;
			CodigoIbgeMunicipioIncidencia = codigoIbgeMunicipioIncidencia;
			CodigoTributacaoMunicipio = codigoTributacaoMunicipio;
			DescritivoConcatenado = descritivoConcatenado;
		}

		public override Tributacao Tributacao
		{
			// The tax type comes from the ISS CST, not from the item itself.
			get { return ISS.CstIss.Tipo; }
		}

		public override decimal Aliquota
		{
			get
			{
				// Only the normal ISS kind carries a rate; any other ISS kind makes the rate 0.
				var issNormal = ISS.To<ISSNormal>();
				if (issNormal == null) return 0;
				return issNormal.Percentual;
			}
		}

		public virtual IISS ISS
		{
			get
			{
				// Every read binds the ISS to this item before returning it, so item-dependent ISS
				// values reflect the current item. This needs _iss to have been set.
				_iss.SetarItem(this);
				return _iss;
			}
			protected set { _iss = value; }
		}

		public virtual string CodigoTributacaoMunicipio { get; protected set; }
		public virtual string DescritivoConcatenado { get; protected set; }

		public virtual ServicoHistorico Servico
		{
			get { return ProdutoServico as ServicoHistorico; }
		}

		public virtual int CodigoIbgeMunicipioOcorrencia { get; protected set; }

		public virtual int CodigoIbgeMunicipioIncidencia { get; protected set; }

		public virtual decimal TotalDeducoes
		{
			get
			{
				// When PIS or COFINS cannot be converted to a value-bearing form, the conversion
				// gives null and that tax counts as 0.
				var ipi = PIS.To<IValor>();
				var valorPis = ipi == null ? 0 : ipi.Valor;

				var pisCofins = COFINS.To<IValor>();
				var valorCofins = pisCofins == null ? 0 : pisCofins.Valor;
				// CPP counts only when it is above 10. For example, 8 adds nothing and 12 adds 12.
				var total = valorPis + valorCofins + ISS.ValorInss + ISS.ValorCsll + ISS.ValorIrrf +
										(ISS.ValorCpp > 10 ? ISS.ValorCpp : 0);

				// When the ISS is not the retained kind, the threshold is null, the comparison is
				// false and nothing is added. For example, with Total 500, threshold 200 and
				// ValorIss 10, the sum grows by 10.
				return total +
					(Total > ISS.To<IISSRetido>()?.ValorIniciarRetencaoIss ?
						ISS.To<IISSRetido>()?.ValorIss ?? 0 : 0);
			}
		}

		public virtual decimal TotalDeducoesCalculado => TotalDeducoes;

		/// <summary>
		/// INSS counts as retained only when the ISS is of the retained kind.
		/// </summary>
		public virtual decimal InssRetido => !ISS.Is<IISSRetido>() ? 0 : ISS.ValorInss;

		[ExcludeFromGuard]
		[Obsolete("Somente para uso de seriados/orm")]
		public ItemDocumentoFiscalEntradaServicoDigitado()
		{
			// This parameterless constructor exists for serializers and the ORM, which fill the
			// properties afterwards.
			this.EnsureInvariants();
		}
	}
}
