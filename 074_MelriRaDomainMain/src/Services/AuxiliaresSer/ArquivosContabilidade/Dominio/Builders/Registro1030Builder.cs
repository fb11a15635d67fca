/*
 * Turns the items of a NotaFiscal into Registro1030 records for an accounting export. The caller
 * gets a builder from Criar, passes the note to ComNotaFiscal, and then calls CriarRegistro1030 on
 * the builder that call returns. For each item, the product is looked up through the shared
 * ArquivoDominioBuilder instance, and items with no product are skipped. Each item's tax, import,
 * stock, medicine and fuel data are read through optional interface views. When a view yields
 * null, the item lacks that aspect, and the matching record fields fall back to zero, null or
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    /// <summary>
    /// Holds one note and produces one Registro1030 per qualifying item. Instances can only be
    /// created through Criar and Build, because both constructors are private.
    /// </summary>
    public class Registro1030Builder
    {
        #region Constructors

        /// <summary>
        /// Used only by Criar, so NotaFiscal stays null until ComNotaFiscal sets it.
        /// </summary>
        private Registro1030Builder()
        { }

        private Registro1030Builder(NotaFiscal notafiscal)
        {
            NotaFiscal = notafiscal;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the current NotaFiscal into a fresh builder. ComNotaFiscal sets the note on this
        /// instance first, so both the original and the returned builder end up holding the same
        /// note.
        /// </summary>
        protected virtual Registro1030Builder Build()
        {
            return new Registro1030Builder(NotaFiscal);
        }

        #endregion

        #region Operations

        /// <summary>
        /// Entry point of the fluent chain. The builder it returns has no note yet, so
        /// CriarRegistro1030 must not be called on it directly.
        /// </summary>
        public static Registro1030Builder Criar()
        {
            return new Registro1030Builder();
        }

        /// <summary>
        /// Stores the note without any check. CriarRegistro1030 reads NotaFiscal.Itens, so passing
        /// null here leads to a NullReferenceException later, not here.
        /// </summary>
        public virtual Registro1030Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            NotaFiscal = notafiscal;
            return Build();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The note whose items are exported. It has a protected setter, so only this class or a
        /// subclass can change it after ComNotaFiscal.
        /// </summary>
        public virtual NotaFiscal NotaFiscal { get; protected set; }

        #endregion

        #region Operations

        /// <summary>
        /// Returns a new list on every call, with one record per qualifying item in note order. The
        /// list is empty when no item implements IItemDocumentoFiscal or no item's product is
        /// found.
        /// </summary>
        public virtual IEnumerable<Registro1030> CriarRegistro1030()
        {
            var registros = new List<Registro1030>();

            // OfType drops items that do not implement IItemDocumentoFiscal, and it also drops
            // null entries.
            foreach (var item in NotaFiscal.Itens.OfType<IItemDocumentoFiscal>())
            {
                // The product is resolved by the item's reference. A null result means the item
                // produces no record, because later fields such as TipoItem are read from this
                // product.
                var produtoEmpresa = ArquivoDominioBuilder.GetInstance().ActionObterProdutoServicoEmpresaPorId(item.ProdutoServicoEmpresaReferencia);
                if (HelperObject.IsNull(produtoEmpresa))
                    continue;

                // Each To<> result below is treated as optional: the ?. operators make a missing
                // aspect, such as no ICMS percentage view or no IPI view, yield null instead of
                // throwing.
                var itemProduto = item.To<IItemDocumentoFiscalProduto>();
                var itemProdutoServico = item.To<IItemDocumentoFiscalServico>();
                var percentualTributado = itemProduto?.Percentual.To<IPercentualTributado>();
                var percentualSubstitucaoTributaria = itemProduto?.Percentual.To<IPercentualSubstituicaoTributaria>();
                var situacaoTributaria = itemProduto?.Percentual.SituacaoTributaria;
                var itemProdutoImportacao = item.To<IItemDocumentoFiscalProdutoImportacao>();
                // Falls back to an empty sequence so that the DI number below becomes null for
                // non-import items instead of failing.
                var declaracoes = itemProdutoImportacao?.Declaracoes ?? Enumerable.Empty<DeclaracaoImportacao>();
                var ipiNaoTributado = itemProduto?.IPI.To<IPINaoTributado>();
                var ipiTributado = itemProduto?.IPI.To<IPITributado>();
                var issNormal = itemProdutoServico?.ISS.To<IISSNormal>();
                var pisTributado = itemProduto?.PIS.To<IPISCOFINSTributado>();
                var pisPorUnidade = itemProduto?.PIS.To<IPISCOFINSPorUnidade>();
                var cofinsTributado = itemProduto?.COFINS.To<IPISCOFINSTributado>();
                var cofinsPorUnidade = itemProduto?.COFINS.To<IPISCOFINSPorUnidade>();
                var itemMovimentacaoEstoque = itemProduto?.EstoqueMovimentacao.To<EstoqueBaseMovimentacao>();
                // Picks the first medicine lot with a positive quantity. Lots with zero or
                // negative quantity are ignored, and the result is null when no lot qualifies,
                // which leaves the lot fields empty or at DateTime.MinValue.
                var consumoLoteMedicamento = itemMovimentacaoEstoque?.Itens.OfType<ItemEstoqueLoteMedicamento>().FirstOrDefault(itemEstoque => itemEstoque.Quantidade > 0);
                var medicamentoHistoricoPreco = item.ProdutoServico.To<MedicamentoHistorico>();

                // Maps the item onto the record field by field, and fields this export does not
                // fill are set explicitly to null or 0. The CST uses the ICMS code padded to two
                // digits, so 0 becomes "00" and 60 stays "60". When ToCSTICMS gives null, it uses
                // the CSOSN padded to three digits, such as 102 becoming "102". IPI-exempt value
                // is the liquid total only when a non-taxed IPI view exists, and the IPI "other"
                // value is the taxed IPI base.
                var registro = Registro1030.Criar()
                    .ComCodigoProduto(item.ProdutoServico.CodigoInterno)
                    .ComQuantidade(item.Quantidade)
                    .ComValorTotal(item.Total)
                    .ComValorIpi(ipiTributado?.Valor ?? 0)
                    .ComBaseCalculo(item.TotalLiquido)
                    .ComData(item.DataHora)
                    .ComNumeroDI(declaracoes.FirstOrDefault()?.Numero)
                    .ComCodigoSituacaoTributaria(
                        situacaoTributaria?.ToCSTICMS()?.Codigo.ToString("00") ??
                        situacaoTributaria?.ToCSOSN().Codigo.ToString("000"))
                    .ComValorBrutoProduto(item.TotalBruto)
                    .ComValorDesconto(item.TotalDesconto)
                    .ComBaseCalculoIcms(percentualTributado?.ValorBaseCalculo ?? 0)
                    .ComBaseCalculoIcmsST(percentualSubstitucaoTributaria?.ValorBaseCalculoSt ?? 0)
                    .ComAliquotaIcms(percentualTributado?.PercentualIcms ?? 0)
                    .ComProdutoIncentivado(null)
                    .ComCodigoApuracao(null)
                    .ComValorFrete(item.Frete)
                    .ComValorSeguro(item.Seguro)
                    .ComValorDespesasAcessorias(item.TotalOutrasDespesas)
                    .ComQuantidadeGasolina(0)
                    .ComValorIcms(percentualTributado?.Valor ?? 0)
                    .ComValorSubtri(percentualSubstitucaoTributaria?.ValorSt ?? 0)
                    .ComValorIsentasIpi(ipiNaoTributado.IsNotNull() ? item.TotalLiquido : 0)
                    .ComValorOutrasIpi(ipiTributado.IsNotNull() ? ipiTributado.ValorBaseCalculo : 0)
                    .ComIcmsNfp(0)
                    .ComValorUnitario(item.PrecoUnitario)
                    .ComAliquotaSubstituicaoTributaria(percentualSubstitucaoTributaria?.PercentualMva ?? 0)
                    .ComCodigoTributacaoIpi(itemProduto?.IPI.CstIPI.Codigo.ToString())
                    .ComAliquotaIpi(ipiTributado?.PercentualIpi ?? 0)
                    .ComBaseCalculoIssqn(issNormal?.ValorBaseCalculo ?? 0)
                    .ComAliquotaIssqn(issNormal?.Percentual ?? 0)
                    .ComValorIssqn(issNormal?.ValorIss ?? 0)
                    .ComCfop(item.OperacaoFiscal.Cfop.Codigo)
                    .ComSerieFabricacaoEcf(null)
                    .ComAliquotaPis(pisTributado?.Percentual ?? 0)
                    .ComValorPis(pisTributado?.Valor ?? 0)
                    .ComAliquotaCofins(cofinsTributado?.Percentual ?? 0)
                    .ComValorCofins(cofinsTributado?.Valor ?? 0)
                    .ComCustoTotalProduto(item.Total)
                    .ComCstPis(item.PIS.CstPISCOFINS.Codigo)
                    .ComBaseCalculoPis(pisTributado?.ValorBaseCalculo ?? 0)
                    .ComCstCofins(item.COFINS.CstPISCOFINS.Codigo)
                    .ComBaseCalculoCofins(cofinsTributado?.ValorBaseCalculo ?? 0)
                    .ComChassiVeiculo(null)
                    .ComTipoOperacaoVeiculo(null)
                    .ComLoteMedicamento(consumoLoteMedicamento?.Numero)
                    .ComQuantidadeLoteMedicamento(consumoLoteMedicamento?.Quantidade ?? 0)
                    .ComDataValidadeMedicamento(consumoLoteMedicamento?.DataValidade ?? DateTime.MinValue)
                    .ComDataFabricacaoMedicamento(consumoLoteMedicamento?.DataFabricacao ?? DateTime.MinValue)
                    .ComReferenciaBaseCalculo(percentualSubstitucaoTributaria?.ModalidadeBaseCalculoSt.Codigo.ToString("00"))
                    .ComValorTabeladoMaximo(medicamentoHistoricoPreco?.PrecoMaximoConsumidor ?? 0)
                    .ComNumeroSerieArma(null)
                    .ComNumeroSerieCano(null)
                    .ComEnquadramentoIpi(itemProduto?.IPI.CodigoEnquadramentoIPI.Codigo.ToString())
                    .ComMovimentouEstoque(item.OperacaoFiscal.MovimentaEstoque)
                    .ComUnidadeComercializada(item.ProdutoServico.UnidadeMedida.Sigla)
                    .ComComplementoCfop(null);

                // Only fuel-entry items carry tanks. The first tank number is used, and the result
                // is null when the item is not a fuel entry or has no tanks.
                var itemEntradaCombustivel = item.To<IItemDocumentoFiscalEntradaCombustivel>();
                string tanqueCombustivel = itemEntradaCombustivel?.TanquesCombustivel?.FirstOrDefault()?.Numero.ToStringOrEmpty();
                // Completes the record before adding it. The per-unit PIS and COFINS quantities
                // equal the item quantity only when a per-unit regime is present, and are 0
                // otherwise. The PIS/COFINS base reduction is 100 minus the PIS base percentage,
                // so a base of 60 gives 40. It is 0 when PIS is not taxed.
                registros.Add(registro.ComTanqueCombustivel(tanqueCombustivel)
                    .ComValorContabil(item.TotalLiquido)
                    .ComQuantidadeTributavelPisPorUnidadeMedida(pisPorUnidade.IsNotNull() ? item.Quantidade : 0)
                    .ComValorUnidadePisPorUnidadeMedida(pisPorUnidade?.ValorUnidade ?? 0)
                    .ComValorPisUnidadeMedida(pisPorUnidade?.Valor ?? 0)
                    .ComQuantidadeTributavelCofinsPorUnidadeMedida(cofinsPorUnidade.IsNotNull() ? item.Quantidade : 0)
                    .ComValorUnidadeCofinsPorUnidadeMedida(cofinsPorUnidade?.ValorUnidade ?? 0)
                    .ComValorCofinsPorUnidadeMedida(cofinsPorUnidade?.Valor ?? 0)
                    .ComTipoItem(produtoEmpresa.ProdutoServico.TipoItem.Codigo)
                    .ComNumeroNotaReducaoZCupomFiscalDevolvido(null)
                    .ComDescricaoComplementar(null)
                    .ComNotaDevolvidaCstPis(null)
                    .ComNotaDevolvidaCstCofins(null)
                    .ComNotaDevolvidaVinculoCreditoPis(null)
                    .ComNotaDevolvidaVinculoCreditoCofins(null)
                    .ComExclusaoPis(0M)
                    .ComExclusaoCofins(0M)
                    .ComBaseCalculoIcmsCargaMedia(0M)
                    .ComAliquotaIcmsCargaMedia(0M)
                    .ComValorIcmsCargaMedia(0M)
                    .ComNumeroSerieEcfDocumentoDevolvido(null)
                    .ComPisCofinsPercentualReducaoBaseCalculo(pisTributado.IsNotNull() ? 100 - pisTributado.PercentualBaseCalculo : 0M)
                    .ComCodigoRecolhimentoPisNotaDevolvida(null)
                    .ComCodigoRecolhimentoCofinsNotaDevolvida(null)
                    .ComCodigoRecolhimentoPis(null)
                    .ComCodigoRecolhimentoCofins(null)
                    .ComCreditoPresumidoPis(0)
                    .ComCreditoPresumidoCofins(0)
                    .ComIcmsStAntecipacaoTotalBaseCalculo(0)
                    .ComIcmsStAntecipacaoTotalAliquota(0)
                    .ComIcmsStAntecipacaoTotalValor(0)
                    .ComCodigoRecolhimentoIpi(null)
                    .ComCodigoCEST(itemProduto?.CodigoEspecificadorSubstituicaoTributaria));
            }
            // Records appear in the same order as the note's qualifying items.
            return registros;
        }

        #endregion
    }
}
