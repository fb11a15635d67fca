/*
 * Converts each item of one fiscal note into a Registro2030 line for the accounting file and
 * returns the lines as a list. A caller first calls Criar, then ComNotaFiscal, then
 * CriarRegistro2030 on the builder that ComNotaFiscal returns. For each item, CriarRegistro2030
 * looks up the company product and any fuel dispensing record through the shared
 * ArquivoDominioBuilder instance. It then reads the tax views the item exposes (ICMS,
 * substitution, interstate, IPI, ISS, PIS and COFINS), plus any medicine lot with stock, and
 * chains them into Registro2030's fluent setters. A tax view the item lacks fills its fields with
 * zero, null or DateTime.MinValue.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
	/// <summary>
	/// Provê a criação dos registros 2030 a partir de uma nota fiscal.
	/// </summary>
	public class Registro2030Builder
	{
		/// <summary>
		/// Backing field for NotaFiscal; it stays null until ComNotaFiscal is called.
		/// </summary>
		NotaFiscal _notafiscal;

		#region [ Constructors ]

		/// <summary>
		/// Private, so instances come only from Criar or Build.
		/// </summary>
		private Registro2030Builder()
		{
		}

		/// <summary>
		/// Used only by Build, to carry the note into a new builder.
		/// </summary>
		private Registro2030Builder(NotaFiscal notafiscal)
		{
			// Goes through the protected setter, so a virtual override of NotaFiscal in a subclass
			// also takes part here.
			this.NotaFiscal = notafiscal;
		}

		/// <summary>
		/// Cria um builder com a nota fiscal já definida.
		/// </summary>
		/// <returns></returns>
		protected virtual Registro2030Builder Build()
		{
			// Returns a new instance rather than this, although both hold the same note; callers
			// must keep using the returned builder.
			return new Registro2030Builder(this.NotaFiscal);
		}

		#endregion

		#region [ Base ]

		/// <summary>
		/// Cria um builder com os valores padrões para ser contruido.
		/// </summary>
		/// <returns></returns>
		public static Registro2030Builder Criar()
		{
			// The note is null here; calling CriarRegistro2030 before ComNotaFiscal fails when it
			// reads NotaFiscal.Itens.
			return new Registro2030Builder();
		}

		#endregion

		#region [ Builders ]

		/// <summary>
		/// Define a nota fiscal.
		/// </summary>
		/// <param name="notafiscal">Nota fiscal a ser avaliada.</param>
		/// <returns>Construtor da entidade de Registro2030.</returns>
		public virtual Registro2030Builder ComNotaFiscal(NotaFiscal notafiscal)
		{
			// Sets the note on the current builder as well, so the builder returned by Criar is no
			// longer note-free after this call.
			this.NotaFiscal = notafiscal;

			// The caller receives a separate builder that holds the same note reference.
			return this.Build();
		}

		#endregion

		#region [ Properties ]

		/// <summary>
		/// Obtém ou define a nota fiscal a ser avaliada.
		/// </summary>
		public virtual NotaFiscal NotaFiscal { get { return _notafiscal; } protected set { _notafiscal = value; } }

		#endregion

		#region [ Methods & Functions ]

		/// <summary>
		/// Returns one Registro2030 per item that passes the two filters below, and an empty list
		/// when no item qualifies. The result is built eagerly and does not reflect later changes
		/// to the note.
		/// </summary>
		public virtual IEnumerable<Registro2030> CriarRegistro2030()
		{
			// Records are added in the order of NotaFiscal.Itens.
			var lstReg = new List<Registro2030>();

			// Items that do not implement IItemDocumentoFiscal are silently excluded from the
			// output.
			foreach (var item in this.NotaFiscal.Itens.OfType<IItemDocumentoFiscal>())
			{
				// Skips any item whose company product lookup, made by
				// ProdutoServicoEmpresaReferencia, returns null; that item produces no record.
				if (HelperObject.IsNull(ArquivoDominioBuilder.GetInstance().ActionObterProdutoServicoEmpresaPorId(item.ProdutoServicoEmpresaReferencia)))
				{
					continue;
				}

				// Only one of itemProd and itemServ is expected to be non-null. Every tax view
				// below checks the matching one first, so a service item never touches Percentual,
				// IPI or the product PIS and COFINS.
				var itemProd = HelperObject.To<IItemDocumentoFiscalProduto>(item);
				var itemServ = HelperObject.To<IItemDocumentoFiscalServico>(item);
				// All four ICMS views come from the same Percentual object. The code checks each
				// for null on its own, so one percentual can fill several groups of fields, for
				// example both normal ICMS and substitution.
				var pt = itemProd != null ? HelperObject.To<IPercentualTributado>(itemProd.Percentual) : null;
				var pst = itemProd != null ? HelperObject.To<IPercentualSubstituicaoTributaria>(itemProd.Percentual) : null;
				var pct = itemProd != null ? HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(itemProd.Percentual) : null;
				var pdifal = itemProd != null ? HelperObject.To<IPercentualInterestadual>(itemProd.Percentual) : null;
				// Keeps the raw tax situation so the CST code can be formatted later, with CSOSN
				// as a fallback.
				var prod_icms = itemProd != null ? itemProd.Percentual.SituacaoTributaria : null;
				var ipint = itemProd != null ? HelperObject.To<IPINaoTributado>(itemProd.IPI) : null;
				var iptrib = itemProd != null ? HelperObject.To<IPITributado>(itemProd.IPI) : null;
				var issqn = itemServ != null ? HelperObject.To<IISSNormal>(itemServ.ISS) : null;
				// PIS and COFINS can be either percentage-based (t_) or per-unit (u_). The field
				// groups read further down are filled only for whichever form is present.
				var t_pis = itemProd != null ? HelperObject.To<IPISCOFINSTributado>(itemProd.PIS) : null;
				var u_pis = itemProd != null ? HelperObject.To<IPISCOFINSPorUnidade>(itemProd.PIS) : null;
				var t_cof = itemProd != null ? HelperObject.To<IPISCOFINSTributado>(itemProd.COFINS) : null;
				var u_cof = itemProd != null ? HelperObject.To<IPISCOFINSPorUnidade>(itemProd.COFINS) : null;
				// Picks the first medicine lot with positive quantity from the stock movement. It
				// is null for service items, for a movement that is not an
				// EstoqueBaseMovimentacao, or when no lot has stock.
				var currLoteMed = itemProd?.EstoqueMovimentacao.To<EstoqueBaseMovimentacao>()?.Itens
					.OfType<ItemEstoqueLoteMedicamento>()
					.FirstOrDefault(itemEstoque => itemEstoque.Quantidade > decimal.Zero);
				// Not limited to product items; any item that implements IItemSaidaCombustivel
				// triggers the fuel lookup below.
				var itempsc = item.To<IItemSaidaCombustivel>();
				RegistroAbastecimento currAbast = null;

				if (itempsc.IsNotNull())
				{
					// The lookup is scoped by the note's company, so the same
					// AbastecimentoReferencia under another company does not match.
					currAbast = ArquivoDominioBuilder.GetInstance().ActionObterAbastecimentoPorId(itempsc.AbastecimentoReferencia, this.NotaFiscal.EmpresaReferencia);
				}

				// Each setter feeds one numbered field of the record, as the trailing As/AS
				// comments mark. Unsupported fields are sent as null, zero or DateTime.MinValue
				// rather than left out.
				lstReg.Add(Registro2030.Criar()
					.ComCodigoProduto(item.ProdutoServico.CodigoInterno)
					.ComQuantidade(item.Quantidade) //As 2
					.ComValorTotal(item.Total) //As 3
					.ComValorIpi(iptrib != null ? iptrib.Valor : decimal.Zero) //As 4 
					.ComBaseCalculo(item.TotalLiquido) //As 5
					.ComData(item.DataHora) //As 6
					.ComCodigoSituacaoTributaria(
						prod_icms?.ToCSTICMS()?.Codigo.ToString("00") ?? prod_icms?.ToCSOSN().Codigo.ToString("000")) //As 7
					.ComValorBrutoProduto(item.TotalBruto) //As 8
					.ComValorDesconto(item.TotalDesconto) //As 9
					.ComBaseCalculoIcms(pt != null ? pt.ValorBaseCalculo : decimal.Zero) //As 10
					.ComBaseCalculoIcmsST(pst != null ? pst.ValorBaseCalculoSt : decimal.Zero) //As 11
					.ComAliquotaIcms(pt != null ? pt.PercentualIcms : decimal.Zero) //As 12
					.ComCodigoChassiVeiculo(null) //As 13
					.ComProdutoIncentivado(null) //As 14
					.ComCodigoApuracao(null) //As 15
					.ComSituacaoTributariaEcf(null) //As 16
					.ComValorFrete(item.Frete) //As 18
					.ComValorSeguro(item.Seguro) //AS 19
					.ComValorDespesasAcessorias(item.TotalOutrasDespesas) //AS 20
					.ComQuantidadeGasolina(decimal.Zero) //AS 21
					.ComValorIcms(pt != null ? pt.Valor : decimal.Zero) //AS 22
					.ComValorSubtri(pst != null ? pst.ValorSt : decimal.Zero) //AS 23
					.ComValorIsentasIpi(ipint.IsNotNull() ? item.TotalLiquido : decimal.Zero) //AS 24
					.ComValorOutrasIpi(iptrib.IsNotNull() ? iptrib.ValorBaseCalculo : decimal.Zero) //AS 25
					.ComValorUnitario(item.PrecoUnitario) //AS 26
					.ComAliquotaSubstituicaoTributaria(pst != null ? pst.PercentualMva : decimal.Zero) //AS 27
					.ComCodigoTributacaoIpi(itemProd != null ? itemProd.IPI.CstIPI.Codigo.ToString() : null) //AS 28
					.ComAliquotaIpi(iptrib != null ? iptrib.PercentualIpi : decimal.Zero) //AS 29
					.ComBaseCalculoIssqn(issqn != null ? issqn.ValorBaseCalculo : decimal.Zero) //AS 31
					.ComAliquotaIssqn(issqn != null ? issqn.Percentual : decimal.Zero) //AS 33
					.ComValorIssqn(issqn != null ? issqn.ValorIss : decimal.Zero) //AS 34
					.ComLoteMedicamento(currLoteMed?.Numero) //AS 36
					.ComDataValidadeMedicamento(currLoteMed?.DataValidade ?? System.DateTime.MinValue) //As 38
					.ComReferenciaBaseCalculo(pst != null ? pst.ModalidadeBaseCalculoSt.Codigo.ToString("00") : null) //AS 43
					.ComValorTabeladoMaximo(item.ProdutoServico.To<MedicamentoHistorico>()?.PrecoMaximoConsumidor ?? decimal.Zero) //AS 44
					.ComNumeroSerieArma(null) //AS 45
					.ComNumeroSerieCano(null) //AS 46
					.ComTipoOperacaoVeiculo(null) //AS 47
					.ComQuantidadeCancelada(decimal.Zero) //AS 48
					.ComValorCancelamento(decimal.Zero) //AS 49
					.ComIsentasIcms(
                        itemProd.IsNotNull() && 
                        itemProd.Percentual.Is<IPercentualNaoTributado>() && 
                        (itemProd.Percentual.SituacaoTributaria.Codigo == 40 || 
                        itemProd.Percentual.SituacaoTributaria.Codigo == 103 || 
                        itemProd.Percentual.SituacaoTributaria.Codigo == 203) ? 
                        itemProd.TotalLiquido : 
                        decimal.Zero) //AS 50
                    .ComNaoIncidenciaIcms(itemProd.IsNotNull() && 
                        itemProd.Percentual.Is<IPercentualNaoTributado>() &&
                        (itemProd.Percentual.SituacaoTributaria.Codigo != 40 && 
                        itemProd.Percentual.SituacaoTributaria.Codigo != 103 && 
                        itemProd.Percentual.SituacaoTributaria.Codigo != 203) ? 
                        itemProd.TotalLiquido : 
                        decimal.Zero) //AS 52
					.ComValorAcumuladoAdquiridoST(pct != null ? pct.ValorIcmsStRetido : decimal.Zero) //AS 53
					.ComDataFabricacaoMedicamento(currLoteMed != null ? currLoteMed.DataFabricacao : System.DateTime.MinValue) //As 55
					.ComSerieFabricacaoEcf(null) //AS 56
					.ComCstPis(item.PIS.CstPISCOFINS.Codigo) //AS 57
					.ComAliquotaPis(t_pis != null ? t_pis.Percentual : decimal.Zero) //AS 58
					.ComValorPis(t_pis != null ? t_pis.Valor : decimal.Zero) //AS 59
					.ComCstCofins(item.COFINS.CstPISCOFINS.Codigo) //AS 60
					.ComAliquotaCofins(t_cof != null ? t_cof.Percentual : decimal.Zero) //AS 61
					.ComValorCofins(t_cof != null ? t_cof.Valor : decimal.Zero) //AS 62
					.ComQuantidadeLoteMedicamento(currLoteMed != null ? currLoteMed.Quantidade : decimal.Zero) //AS 64
					.ComEnquadramentoIpi(itemProd != null ? itemProd.IPI.CodigoEnquadramentoIPI.Codigo.ToString() : null) //AS 65
					.ComQuantidade(item.Quantidade) //AS 66
					.ComMovimentouEstoque(item.OperacaoFiscal.MovimentaEstoque) //AS 67
					.ComUnidadeComercializada(item.ProdutoServico.UnidadeMedida.Sigla) //AS 69
					.ComNumeroBico(0) //AS 72
					.ComTanqueCombustivel(currAbast?.Abastecimento.NumeroDoBicoNoSoftware.ToString()) //AS 74 
					.ComValorContabil(item.TotalLiquido) //AS 95
					.ComQuantidadeTributavelPisPorUnidadeMedida(u_pis.IsNotNull() ? item.Quantidade : decimal.Zero) //AS 100
					.ComValorUnidadePisPorUnidadeMedida(u_pis != null ? u_pis.ValorUnidade : decimal.Zero) //AS 101 
					.ComValorPisUnidadeMedida(u_pis != null ? u_pis.Valor : decimal.Zero) //AS 102 
					.ComQuantidadeTributavelCofinsPorUnidadeMedida(u_cof.IsNotNull() ? item.Quantidade : decimal.Zero) //AS 103 
					.ComValorUnidadeCofinsPorUnidadeMedida(u_cof != null ? u_cof.ValorUnidade : decimal.Zero) //AS 104 
					.ComValorCofinsPorUnidadeMedida(u_cof != null ? u_cof.Valor : decimal.Zero) //AS 105 
					.ComNotaDevolvidaNotaEntradaNumero(null) //AS 107 
					.ComDescricaoComplementar(null) //As 108
					.ComNaturezaReceitaPis(item.PIS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo.ToString()) //AS 109
					.ComNaturezaReceitaCofins(item.PIS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo.ToString()) //As 110
					.ComExclusaoCooperativa(decimal.Zero) //AS 112
					.ComNotaDevolvidaCstPis(null) //AS 113
					.ComNotaDevolvidaCstCofins(null) //AS 114
					.ComNotaDevolvidaData(null) //AS 117
					.ComVinculoCreditoPis(null) //AS 118
					.ComBaseCalculoFretePis(decimal.Zero) //AS 119
					.ComImpostoFretePis(decimal.Zero) //AS 120
					.ComBaseCalculoSeguroPis(decimal.Zero) //AS 121
					.ComImpostoSeguroPis(decimal.Zero) //AS 122
					.ComBaseCalculoDespesasAcessoriasPis(decimal.Zero) //AS 123
					.ComImpostoDespesasAcessoriasPis(decimal.Zero) //AS 124
					.ComBaseCalculoFreteCofins(decimal.Zero) //AS 125
					.ComImpostoFreteCofins(decimal.Zero) //AS 126
					.ComBaseCalculoSeguroCofins(decimal.Zero) //AS 127
					.ComImpostoSeguroCofins(decimal.Zero) //AS 128
					.ComBaseCalculoDespesasAcessoriasCofins(decimal.Zero) //AS 129 
					.ComTanqueCombustivel(currAbast?.Abastecimento.NumeroDoTanque) //AS 132 
					.ComBaseCalculoIcmsCargaMedia(decimal.Zero) //As 134
					.ComAliquotaIcmsCargaMedia(decimal.Zero) //AS 135 
					.ComValorIcmsCargaMedia(decimal.Zero) //AS 136
					.ComPisCofinsPercentualReducaoBaseCalculo(t_pis.IsNotNull() ? new decimal(100) - t_pis.PercentualBaseCalculo : decimal.Zero) //AS 140
					.ComIcmsDifalBaseCalculo(pdifal != null ? pdifal.ValorBaseCalculoUFDestinatario : decimal.Zero) //AS 142
					.ComIcmsDifalAliquota(pdifal != null ? pdifal.PercentualICMSInterestadual : decimal.Zero) //AS 143
					.ComIcmsDifalValorUfOrigem(pdifal != null ? pdifal.ValorICMSUFRemetente : decimal.Zero) //AS 144
					.ComIcmsDifalValorUfDestino(pdifal != null ? pdifal.ValorICMSUFDestinatario : decimal.Zero) //AS 145
					.ComIcmsDifalValorFcp(pdifal != null ? pdifal.ValorICMSFundoCombatePobreza : decimal.Zero) //AS 146
					.ComCodigoRecolhimentoPisNotaDevolvida(null) //AS 147
					.ComCodigoRecolhimentoCofinsNotaDevolvida(null) //AS 148
					.ComCodigoRecolhimentoPis(null) //AS 149
					.ComCodigoRecolhimentoCofins(null) //AS 150
					.ComCodigoCEST(itemProd?.CodigoEspecificadorSubstituicaoTributaria) //AS 151
					.ComPrCodigoBeneficio(null)); //AS 152
			}

			// The list holds only the records built in this call; every call to CriarRegistro2030
			// reads the note again and builds a new list.
			return lstReg;
		}

		#endregion
	}
}
