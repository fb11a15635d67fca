/*
 * Marks fiscal items that belong to entry documents. It adds no members or behaviour to
 * ItemDocumentoFiscal and only exposes a full constructor and an empty one for concrete
 * subclasses. Its full constructor puts pis and cofins before autorizacoes, while the base expects
 * autorizacoes first, so the constructor reorders them when it forwards. Callers must follow this
 * class's parameter order, not the base's.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Abstract, so only subclasses are instantiated; everything it exposes comes from
    /// ItemDocumentoFiscal and ItemDocumentoAuxiliar.
    /// </summary>
    public abstract class ItemDocumentoFiscalEntrada : ItemDocumentoFiscal
    {
        /// <summary>
        /// Every value is forwarded unchanged except for position: produtoServico becomes the
        /// base's produtoServicoHistorico argument, and autorizacoes moves ahead of pis and cofins.
        /// Swapping two positional arguments of the same type here would compile silently, so named
        /// arguments are the safer choice when this call is edited.
        /// </summary>
        protected ItemDocumentoFiscalEntrada(decimal quantidade,
                                             int decimaisQuantidade,
                                             decimal precoUnitario,
                                             int decimaisPrecoUnitario,
                                             decimal descontoDigitado,
                                             decimal descontoProporcional,
                                             decimal outrasDespesasDigitado,
                                             decimal outrasDespesasProporcional,
                                             decimal frete,
                                             decimal seguro,
                                             DateTime dataHora,
                                             string observacao,
                                             ProdutoServicoHistorico produtoServico,
                                             ObjectId produtoServicoEmpresaReferencia,
                                             NCMNBS ncmNbs,
                                             PessoaHistorico empresa,
                                             PessoaHistorico destinatario,
                                             bool cancelado,
                                             string observacaoDigitada,
                                             IPISCOFINS pis,
                                             IPISCOFINS cofins,
                                             IEnumerable<Autorizacao> autorizacoes,
                                             string numeroPedidoCompra,
                                             string numeroItemPedidoCompra,
                                             IPercentualReformaTributaria percentualReformaTributaria,
                                             Segmentacao segmentacao)
            : base(quantidade,
                decimaisQuantidade,
                precoUnitario,
                decimaisPrecoUnitario,
                descontoDigitado,
                descontoProporcional,
                outrasDespesasDigitado,
                outrasDespesasProporcional,
                frete,
                seguro,
                dataHora,
                observacao,
                produtoServico,
                produtoServicoEmpresaReferencia,
                ncmNbs,
                empresa,
                destinatario,
                cancelado,
                observacaoDigitada,
                autorizacoes,
                pis,
                cofins,
                numeroPedidoCompra,
                numeroItemPedidoCompra,
                percentualReformaTributaria,
                segmentacao)
        {
        }

        /// <summary>
        /// Adds nothing to the base parameterless constructor, so the item starts with the base
        /// defaults.
        /// </summary>
        public ItemDocumentoFiscalEntrada()
        {
        }
    }
}
