namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;

    using ModalidadeFrete = MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete.ModalidadeFrete;

    using System.Collections.Generic;
    using System.Linq;

    public partial class ArquivoEfdContribuicaoBlocoC
    {
        #region Seleções

        /// <summary>
        /// Returns the first C110 whose complement text differs from registroC110's, comparing
        /// upper-cased, trimmed text, so "Obs " and "obs" count as equal; null when the sequence is
        /// empty or every entry matches.
        /// </summary>
        private IRegistroC110 SelecionarRegistroC110
        (
            IEnumerable<IRegistroC110> registrosC110,
            IRegistroC110 registroC110
        )
        {
            return registrosC110.FirstOrDefault
            (
                a =>
                    a.TXT_COMPL.ToUpper().Trim()
                        !=
                    registroC110.TXT_COMPL.ToUpper().Trim()
            );
        }

        #endregion Seleções

        #region Registro C100

        public void PreencherRegistroC100
        (
            Movimentacao documentoFiscal,
            IRegistroC100 registroC100,
            ParametrosArquivoEfdContribuicao parametros
        )
        {
            documentoFiscal
                .ToDo<DocumentoFiscalEletronico>(nfe => registroC100.CHV_NFE = nfe.ChaveAcesso);

            // When a document matches both types, this assignment runs second, so the
            // NotaFiscalCompra key is the one kept.
            documentoFiscal
                .ToDo<NotaFiscalCompra>(nfe => registroC100.CHV_NFE = nfe.ChaveAcesso);

            documentoFiscal
                .ToDo<NotaFiscal>(x => registroC100.DT_E_S = x.DataHoraEntradaSaida);

            // IND_PGTO takes the payment's form indicator in its fiscal bookkeeping value.
            documentoFiscal
                .ToDo<DocumentoFiscal>(x =>
                    registroC100.IND_PGTO = (x.PagamentoRecebimento as IPagamentoRecebimento).IndicadorFormaPagamento.FormaPagamentoEscrituracaoFiscal);

            documentoFiscal
                .ToDo<DocumentoFiscal>(x =>
                {
                    // COD_SIT must already be set here; for documents issued under a special
                    // regime or specific rule, every monetary field below keeps whatever value it
                    // had.
                    if (registroC100.COD_SIT == SituacaoDoDocumentoFiscal.DocumentoFiscalEmitidoComBaseEmRegimeEspecialOuNormaEspecifica)
                        return;

                    registroC100.VL_DOC = x.Total;

                    registroC100.VL_DESC = x.TotalDescontos;

                    // The non-taxed rebate is always written as zero.
                    registroC100.VL_ABAT_NT = 0m;

                    // Example: products 100, services 20, other expenses 5 and freight 10 give
                    // VL_MERC 135, while freight and other expenses are also reported in their own
                    // fields.
                    registroC100.VL_MERC = x.TotalProdutos + x.TotalServicos + x.TotalOutrasDespesas + x.TotalFrete;

                    registroC100.VL_FRT = x.TotalFrete;

                    registroC100.VL_SEG = x.TotalSeguro;

                    registroC100.VL_OUT_DA = x.TotalOutrasDespesas;

                    registroC100.VL_BC_ICMS = x.TotalBaseCalculoIcms;

                    registroC100.VL_ICMS = x.TotalIcms;

                    registroC100.VL_BC_ICMS_ST = x.TotalBaseCalculoSubstituicaoTributaria;

                    registroC100.VL_ICMS_ST = x.TotalSubstituicaoTributaria;

                    // IPI is reported only when the parameters mark the company as an IPI
                    // taxpayer; otherwise it is written as 0.
                    registroC100.VL_IPI = parametros.ContribuinteDoIpi ? x.TotalIpi : 0;

                    registroC100.VL_PIS = x.TotalPis;

                    registroC100.VL_COFINS = x.TotalCofins;

                    registroC100.VL_PIS_ST = x.TotalPisSubstituicaoTributaria;

                    registroC100.VL_COFINS_ST = x.TotalCofinsSubstituicaoTributaria;
                });

            // IND_FRT uses the freight modality's fiscal bookkeeping code.
            documentoFiscal
                .ToDo<DocumentoFiscal>(x =>
                    registroC100.IND_FRT = (x.ModalidadeFrete as ModalidadeFrete).ModalidadeEscrituracaoFiscal);
        }

        #endregion Registro C100

        #region Produtos Serviços

        /// <summary>
        /// Maps each note item to the company product whose Id equals the item's
        /// ProdutoServicoEmpresaReferencia; an item with no match maps to null, and the same item
        /// listed twice makes Add throw.
        /// </summary>
        private Dictionary<IItem, ProdutoServicoEmpresa> ObterProdutosServicosEmpresa
        (
            IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa,
            List<IItem> itensNota
        )
        {
            var produtosServicos = new Dictionary<IItem, ProdutoServicoEmpresa>();
            itensNota
                .ToList()
                .ForEach(item =>
                    produtosServicos.Add
                    (
                        item,
                        produtosServicosEmpresa
                            .Where(a => a.Id.Equals(item.ProdutoServicoEmpresaReferencia))
                            .FirstOrDefault()
                    )
                );
            return produtosServicos;
        }

        #endregion Produtos Serviços

        #region Registro C170

        private void PreencherRegistroC170
        (
            IRegistroC170 registroC170,
            DocumentoFiscal notaFiscal,
            IItem item
        )
        {
            // CST_ICMS always comes from the state taxation, while rate, value and base come only
            // from a taxed percentage and the ST base and value only from a substitution
            // percentage; a taxation implementing both fills both.
            item
                .ToDo<IItemDocumentoAuxiliarProduto>(itemDocumentoAuxiliarProduto =>
                {
                    registroC170.CST_ICMS = itemDocumentoAuxiliarProduto.TributacaoEstadual.Cst;

                    itemDocumentoAuxiliarProduto.TributacaoEstadual
                        .ToDo<IPercentualTributado>(percentualTributado =>
                        {
                            registroC170.ALIQ_ICMS = percentualTributado.Aliquota;

                            registroC170.VL_ICMS = percentualTributado.Valor;

                            registroC170.VL_BC_ICMS = percentualTributado.BaseCalculo;
                        });

                    itemDocumentoAuxiliarProduto.TributacaoEstadual
                        .ToDo<IPercentualSubstituicaoTributaria>(percentualTributado =>
                        {
                            registroC170.VL_BC_ICMS_ST = percentualTributado.BaseCalculoSubstituicaoTributaria;
                            registroC170.VL_ICMS_ST = percentualTributado.ValorSubstituicaoTributaria;
                        });
                });

            item
                .ToDo<IItemDocumentoAuxiliarProduto>(itemDocumentoAuxiliarProduto =>
                {
                    // The IPI assessment period is fixed to monthly for every item.
                    registroC170.IND_APUR = PeriodoDeApuracaoDoIpi.Mensal;

                    // The IPI CST depends on the note's direction: ObterCst receives whether the
                    // note is an outgoing movement.
                    registroC170.CST_IPI = itemDocumentoAuxiliarProduto.Ipi
                        .ObterCst(notaFiscal.Is<IMovimentacaoSaida>());

                    // Rate, value and base are filled only for taxed IPI; other IPI kinds leave
                    // these fields untouched.
                    itemDocumentoAuxiliarProduto.Ipi.ToDo<IIPITributado>(ipi =>
                    {
                        registroC170.ALIQ_IPI = ipi.Aliquota;

                        registroC170.VL_IPI = ipi.Valor;

                        registroC170.VL_BC_IPI = ipi.BaseCalculo;
                    });
                });
        }

        #endregion Registro C170
    }
}
