/*
 * Abstract base for typed-in fiscal document items, extending ItemDocumentoDigitado with
 * fiscal-document context. Three properties read the issuance purpose and credit/debit note types
 * from the owning movement, but only when the item is valid and that movement is a
 * DocumentoFiscalEletronico; otherwise they fall back to defaults. It also builds a product's
 * additional-information text from the entries of a stock movement, and picks the amount that
 * commission is computed on. The protected constructor passes every value through to the base
 * class unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoFiscalDigitado : ItemDocumentoDigitado, IItemDocumentoFiscal, IItemDocumentoAuxiliar, IItem
    {
        #region Construtores

        protected ItemDocumentoFiscalDigitado(decimal quantidade, decimal precoUnitario, decimal descontoDigitado, decimal descontoProporcional,
            decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, DateTime dataHora, string observacao,
            ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, decimal frete, decimal seguro,
            decimal total, decimal totalBruto, bool cancelado, string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes,
            IPISCOFINS pis, IPISCOFINS cofins, string numeroPedidoCompra, string numeroItemPedidoCompra, PessoaHistorico empresa,
            PessoaHistorico destinatario, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao)
            : base(quantidade, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional,
                dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, frete, seguro, total, totalBruto, cancelado,
                observacaoDigitada, autorizacoes, pis, cofins, numeroPedidoCompra, numeroItemPedidoCompra, empresa, destinatario,
                percentualReformaTributaria, segmentacao)
        {
        }

        public ItemDocumentoFiscalDigitado()
        {
        }

        #endregion

        #region Propriedades

        public virtual FinalidadeEmissaoNFe FinalidadeEmissaoNFe
        {
            get
            {
                // Both checks must pass. An invalid item, or a movement of any other type, yields
                // a new NFeNormal. ObterMovimentacao is called twice here, once for the type check
                // and once for the cast.
                if (Valido && HelperObject.Is<DocumentoFiscalEletronico>(ObterMovimentacao()))
                    return HelperObject.To<DocumentoFiscalEletronico>(ObterMovimentacao()).FinalidadeEmissaoNfe;

                return new NFeNormal();
            }
        }

        public virtual TipoNotaCredito TipoNotaCredito
        {
            get
            {
                // Same rule as FinalidadeEmissaoNFe: without a valid item on an electronic fiscal
                // document, the result is NaoSeAplica.
                if (Valido && HelperObject.Is<DocumentoFiscalEletronico>(ObterMovimentacao()))
                    return HelperObject.To<DocumentoFiscalEletronico>(ObterMovimentacao()).TipoNotaCredito;

                return TipoNotaCredito.NaoSeAplica;
            }
        }

        public virtual TipoNotaDebito TipoNotaDebito
        {
            get
            {
                // Same rule again, falling back to NaoSeAplica for debit notes.
                if (Valido && HelperObject.Is<DocumentoFiscalEletronico>(ObterMovimentacao()))
                    return HelperObject.To<DocumentoFiscalEletronico>(ObterMovimentacao()).TipoNotaDebito;

                return TipoNotaDebito.NaoSeAplica;
            }
        }

        #endregion

        #region Métodos Públicos

        public virtual string ObterInformacaoAdicionaisProduto(EstoqueMovimentacao estoqueMovimentacao)
        {
            // Only EstoqueBaseMovimentacao exposes the entry list read below; any other movement
            // yields an empty string.
            if (HelperObject.IsNot<EstoqueBaseMovimentacao>(estoqueMovimentacao))
                return string.Empty;

            // The Select is lazy and runs only once, inside whichever of the two returns below is
            // reached.
            var informacoes = HelperObject.To<EstoqueBaseMovimentacao>(estoqueMovimentacao).Lista
                .Select(est => est.ObterInformacoesAdicionaisProduto());

            // The prefix is added only when every entry is an ItemEstoqueSerial. All is true for
            // an empty list, so no entries gives "Seriais: ". For example, entries returning "A1",
            // "" and "B2" give "Seriais: A1,B2".
            if (HelperObject.To<EstoqueBaseMovimentacao>(estoqueMovimentacao).Lista.All(x => HelperObject.Is<ItemEstoqueSerial>(x)))
                return string.Format("Seriais: {0}", string.Join(",", informacoes.Where(inf => inf != string.Empty)));

            // Mixed or non-serial entries are joined without a prefix. Empty texts are dropped so
            // no blank items appear between commas.
            return string.Join(",", informacoes.Where(inf => inf != string.Empty));
        }

        #endregion

        #region Métodos protegidos

        /// <summary>
        /// Returns TotalBruto, Total or TotalLiquido, as chosen by the collaborator's
        /// BaseCalculoComissao. Any other enum value throws ArgumentOutOfRangeException rather than
        /// defaulting to a total.
        /// </summary>
        protected virtual decimal ObterBaseCalculoComissao(ColaboradorHistorico pessoaHistorico)
        {
            switch (pessoaHistorico.BaseCalculoComissao)
            {
                case BaseCalculoComissao.TotalBruto:
                    return TotalBruto;
                case BaseCalculoComissao.Total:
                    return Total;
                case BaseCalculoComissao.TotalLiquido:
                    return TotalLiquido;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
