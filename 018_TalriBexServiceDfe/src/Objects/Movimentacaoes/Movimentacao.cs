/*
 * Builds one read-only movement record from either an electronic invoice (InfNFe) or an electronic
 * coupon (InfCFe), copying header, party, transport, item, total, payment and referenced-document
 * data into its own types. Both constructors take a shared counter by reference and increment it
 * before use, so a caller building several records in sequence gets consecutive ids. Items are
 * matched to catalogue products by internal code, or, for incoming invoices, through
 * supplier-product and CFOP relations. Parcelas gathers the ids of payable or receivable entries
 * whose number and model, plus series for invoices, match the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Referenciadas;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G50;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using Det = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01.Det;
using Vol = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01.Vol;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
	public class Movimentacao
	{
		public int Id { get; }
		public string Numero { get; }
		public DateTime DataHoraEmissao { get; }
		public DateTime DataHoraEfetivacao { get; }
		public TipoMovimentacao Origem { get; }
		public TipoOrigemMovimento OrigemMovimento { get; }
		public TipoModalidadeFrete ModalidadeFrete { get; }
		public string Modelo { get; }
		public string Serie { get; }
		public string Subserie { get; }
		public int CodigoNaturezaOperacao { get; private set; }
		public DateTime DataHoraEntradaSaida { get; }
		public string ChaveAcesso { get; }
		public TipoFinalidadeEmissaoNfe FinalidadeEmissao { get; }
		public TipoSituacaoMovimentacao SituacaoMovimentacao { get; }
		public PessoaHistorico Pessoa { get; }
		public PessoaHistorico Transportadora { get; }

		public VeiculoTransportadora VeiculoTransportadora { get; set; }
		public IEnumerable<DownloadXml> DownloadsXmls { get; } = Enumerable.Empty<DownloadXml>();
		public IList<IReferenciado> DocumentosReferenciados { get; } = new List<IReferenciado>();

		public IEnumerable<VolumeTransporte> VolumesTransporte { get; } = Enumerable.Empty<VolumeTransporte>();

		public IdentificacaoNfe Nfe { get; }
		public IEnumerable<MovimentacaoItem> Itens { get; }
		public decimal TotalSeguro { get; }
		public decimal Total { get; }
		public decimal Troco => 0;
		public string Observacao { get; }
		public string NumeroFabricacao { get; }
		public IEnumerable<EspeciePagamento> EspeciesPagamento { get; }
		public IEnumerable<int> Parcelas { get; }

		public Movimentacao(ref int id,
			InfNFe nfe,
			Pessoa pessoa,
			Pessoa transportadora,
			TipoMovimentacao origem,
			TipoOrigemMovimento origemMovimento,
			IEnumerable<ProdutoServico> produtosServicos,
			IEnumerable<Objects.PagamentosRecebimentos.PagarReceber> pagarReceber,
			IEnumerable<ItemRelacaoProdutoFornecedor> relacaoProdutosFornecedor,
			IEnumerable<RelacaoCfop> relacoesCfop,
			bool cancelada)
		{
			// The caller's counter is advanced first and its new value becomes this record's id,
			// e.g. passing 10 yields Id 11 and leaves the caller's variable at 11.
			id++;
			Id = id;
			Numero = $"{nfe.Ide.nNF}";
			DataHoraEmissao = nfe.Ide.dhEmi;
			DataHoraEfetivacao = nfe.Ide.dhEmi;
			Origem = origem;
			OrigemMovimento = origemMovimento;
			ModalidadeFrete = (TipoModalidadeFrete) nfe.Transp.modFrete;
			Modelo = nfe.Ide.mod;
			// Series is padded to three digits, so a series of 1 becomes "001".
			Serie = $"{nfe.Ide.serie:000}";
			Subserie = "01";
			// This must stay after Origem is assigned, because the fallback inside
			// SetarNaturezaDeOperacao reads Origem.
			SetarNaturezaDeOperacao(nfe.Ide.natOp);
			DataHoraEntradaSaida = nfe.Ide.dhSaiEnt;
			// Skips a three-character prefix and keeps 44 characters; an Id shorter than 47
			// characters makes Substring throw ArgumentOutOfRangeException.
			ChaveAcesso = nfe.Id.Substring(3, 44);
			FinalidadeEmissao = (TipoFinalidadeEmissaoNfe) nfe.Ide.tpNF;
			SituacaoMovimentacao = cancelada ? TipoSituacaoMovimentacao.Cancelado : TipoSituacaoMovimentacao.Ativo;
			// With no recipient group, 9 is passed in place of indIEDest; the same default is used
			// for IdentificacaoNfe below.
			Pessoa = new PessoaHistorico(pessoa, nfe.Ide.indFinal, nfe.Dest?.indIEDest ?? 9);

			// Vehicle and volumes are read only when a carrier is given; otherwise
			// VeiculoTransportadora stays null and VolumesTransporte stays empty.
			if (transportadora.IsNotNull())
			{
				Transportadora = new PessoaHistorico(transportadora);
				if (nfe.Transp.veicTransp.IsNotNull())
					VeiculoTransportadora = new VeiculoTransportadora(nfe.Transp.veicTransp);

				if (nfe.Transp.Vol.Any())
					VolumesTransporte = nfe.Transp.Vol.Select(vol => new VolumeTransporte(vol)).ToList();
			}

			Nfe = new IdentificacaoNfe(nfe.Ide.tpImp, nfe.Ide.indFinal, nfe.Ide.indPres, nfe.Dest?.idEstrangeiro,
				nfe.Dest?.indIEDest ?? 9);

			// Incoming invoices map each item through three lookups: the CFOP relation whose
			// CfopSaida equals the item's CFOP, the supplier relation whose supplier code equals
			// cProd, then the product with that relation's IdProdutoServico. Every item needs both
			// relations, since their results are dereferenced, and the item is stored with
			// CfopEntrada. The item date is dEmi when it is later than DateTime.MinValue,
			// otherwise dhEmi.
			if (origem == TipoMovimentacao.NfeDeEntrada)
				Itens = nfe.Det
					.Select(det => new {det, relacaoCfop = relacoesCfop.FirstOrDefault(r => r.CfopSaida == det.Prod.CFOP)})
					.Select(a => new
					{
						a,
						relacaoProdutoFornecedor =
							relacaoProdutosFornecedor.FirstOrDefault(r => r.CodigoProdutoFornecedor == a.det.Prod.cProd)
					})
					.Select(a => new
						{
							a, produtoServico = produtosServicos.FirstOrDefault(p => p.Id == a.relacaoProdutoFornecedor.IdProdutoServico)
						})
					.Select(a => new MovimentacaoItem(a.a.a.det, nfe.Ide.dEmi > DateTime.MinValue ? nfe.Ide.dEmi : nfe.Ide.dhEmi,
						a.produtoServico, origemMovimento, a.a.a.relacaoCfop.CfopEntrada)).ToList();

			else
			{
				var movimentacaoItens = new List<MovimentacaoItem>();
				foreach (var det in nfe.Det)
				{
					// Other origins match the product by internal code; a missing match passes
					// null to MovimentacaoItem and the document's CFOP is kept unchanged.
					var produtoServico = produtosServicos.FirstOrDefault(p => p.CodigoInterno == det.Prod.cProd);
					var data = nfe.Ide.dEmi > DateTime.MinValue ? nfe.Ide.dEmi : nfe.Ide.dhEmi;

					var movimentacaoItem = new MovimentacaoItem(det, data, produtoServico, origemMovimento, det.Prod.CFOP);
					movimentacaoItens.Add(movimentacaoItem);
				}

				Itens = movimentacaoItens;
			}
			TotalSeguro = nfe.Total.ICMSTot.vSeg;
			Total = nfe.Total.ICMSTot.vNF;
			Observacao = nfe.InfAdic?.infCpl;
			// Replaces the empty default with one entry per authorised-download group.
			DownloadsXmls = nfe.autXML.Select(autXml => new DownloadXml(autXml)).ToList();
			EspeciesPagamento = nfe.Pag.Select(pag => new EspeciePagamento(pag)).ToList();
			SetarDocumentosReferenciados(nfe.Ide.NFref);

			// Emitted documents look for receivables and others for payables; the invoice number
			// is compared as text.
			Parcelas = pagarReceber
				.Where(p => p.Numero == nfe.Ide.nNF.ToString() && p.Modelo == nfe.Ide.mod && p.Serie == nfe.Ide.serie &&
				            p.TipoPagamentoRecebimento == (origemMovimento == TipoOrigemMovimento.Emitida ? TipoPagamentoRecebimento.DFeReceber : TipoPagamentoRecebimento.DFePagar))
				.Select(p => p.Id).ToList();
		}

		private void SetarDocumentosReferenciados(IEnumerable<NFref> nfRefs)
		{
			// Each reference yields at most one entry, checked in order: access key, then producer
			// note, then fiscal-coupon reference; a reference with none of these is skipped.
			if (!nfRefs.Any()) return;

			foreach (var nfRef in nfRefs)
			{
				if (nfRef.refNFe.IsNotNullOrEmpty())
					DocumentosReferenciados.Add(new ChaveAcessoReferenciada(nfRef));
				else if (nfRef.refNFP.IsNotNull())
					DocumentosReferenciados.Add(new NfpReferenciada(nfRef));
				else if (nfRef.refECF.IsNotNull())
					DocumentosReferenciados.Add(new CupomFiscalReferenciado(nfRef.refECF));
			}
		}

		public Movimentacao(ref int id,
			InfCFe cfe,
			Pessoa pessoa,
			IEnumerable<ProdutoServico> produtosServicos,
			IEnumerable<PagarReceber> pagarReceber,
			bool cancelada)
		{
			id++;
			Id = id;
			Numero = $"{cfe.Ide.nCFe}";
			// Date and time are formatted into one string with a 12-hour clock, AM/PM marker and
			// offset hours, then read back by DateTime.Parse under the current culture's rules.
			var dataHoraEmissao = DateTime.Parse($"{cfe.Ide.dEmi:dd/MM/yy} {cfe.Ide.hEmi:hh:mm:ss tt zz}");
			DataHoraEmissao = dataHoraEmissao;
			DataHoraEfetivacao = dataHoraEmissao;
			Origem = TipoMovimentacao.Cfe;
			OrigemMovimento = TipoOrigemMovimento.Emitida;
			ModalidadeFrete = TipoModalidadeFrete.SemCobrancaFrete;
			Modelo = cfe.Ide.mod;
			ChaveAcesso = cfe.Id.Substring(3, 44);
			FinalidadeEmissao = TipoFinalidadeEmissaoNfe.Normal;
			SituacaoMovimentacao = cancelada ? TipoSituacaoMovimentacao.Cancelado : TipoSituacaoMovimentacao.Ativo;

			// Coupons carry no final-consumer or recipient indicators, so 9 is passed for both.
			Pessoa = new PessoaHistorico(pessoa, 9, 9);

			// Coupon items match products by internal code and all use the coupon's dEmi as their
			// date.
			Itens = cfe.Det
				.Select(det => new {det, produtoServico = produtosServicos.FirstOrDefault(p => p.CodigoInterno == det.Prod.cProd)})
				.Select(a => new MovimentacaoItem(a.det, cfe.Ide.dEmi, a.produtoServico)).ToList();

			Total = cfe.Total.vCFe;
			Observacao = cfe.InfAdic.infCpl;
			NumeroFabricacao = cfe.Ide.nserieSAT;
			EspeciesPagamento = cfe.Pgto.MP.Select(mp => new EspeciePagamento(mp)).ToList();

			// Coupons only match receivables, and no series is compared.
			Parcelas = pagarReceber
				.Where(p => p.Numero == cfe.Ide.nCFe.ToString() && p.Modelo == cfe.Ide.mod &&
				            p.TipoPagamentoRecebimento == TipoPagamentoRecebimento.DFeReceber)
				.Select(p => p.Id).ToList();
		}

		private void SetarNaturezaDeOperacao(string natOp)
		{
			// An enum value matches when every space-separated word of its description occurs
			// somewhere in natOp; later matches overwrite earlier ones, so the last match in enum
			// order wins.
			foreach (TipoNaturezaoOperacao tipoNaturezaoOperacao in typeof(TipoNaturezaoOperacao).GetEnumValues())
			{
				if (tipoNaturezaoOperacao.GetDescriptionEnum().Split(' ').All(natOp.Contains))
					CodigoNaturezaOperacao = (int) tipoNaturezaoOperacao;
			}

			// A code still at 0 means nothing matched, so the fallback below applies; an enum
			// member whose value is 0 would also count as no match.
			if (CodigoNaturezaOperacao != 0) return;

			// Falls back to purchase for incoming invoices and to sale for every other origin.
			CodigoNaturezaOperacao = (Origem == TipoMovimentacao.NfeDeEntrada ? (int) TipoNaturezaoOperacao.CompraMercadoria : (int) TipoNaturezaoOperacao.VendaMercadoria);
		}
	}
}
