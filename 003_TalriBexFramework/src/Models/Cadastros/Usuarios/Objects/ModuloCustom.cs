/*
 * Publishes fixed TipoDireito sets for modules whose rights go beyond plain CRUD. Every set starts
 * with Visualizar. Each then adds the module's own Permitir, Manter or Gerar rights. Like the
 * ModuloCrud sets, these are mutable static lists shared by all callers, so a change made through
 * one reference is seen everywhere.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Enums.Usuarios;

namespace TalriBex.Framework.Models.Cadastros.Usuarios.Objects
{
    public class ModuloCustom
    {
        /// <summary>
        /// Combines the view, add and update trio with PermitirDocumentoDuplicado and then
        /// VisualizarRelatorio, five rights in total.
        /// </summary>
        public static List<TipoDireito> DireitosPessoa =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.Adicionar,
                TipoDireito.Atualizar,
                TipoDireito.PermitirDocumentoDuplicado,
                TipoDireito.VisualizarRelatorio
            };

        /// <summary>
        /// Uses the same trio, then two price-related rights, PermitirAtualizarPreco and
        /// VisualizarPrecoCusto, and ends with VisualizarRelatorio.
        /// </summary>
        public static List<TipoDireito> DireitosProdutoEServico =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.Adicionar,
                TipoDireito.Atualizar,
                TipoDireito.PermitirAtualizarPreco,
                TipoDireito.VisualizarPrecoCusto,
                TipoDireito.VisualizarRelatorio
            };

        /// <summary>
        /// Uses the trio, then PermitirEstornar and PermitirQuitar, and ends with
        /// VisualizarRelatorio.
        /// </summary>
        public static List<TipoDireito> DireitosPagamentoRecebimento =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.Adicionar,
                TipoDireito.Atualizar,
                TipoDireito.PermitirEstornar,
                TipoDireito.PermitirQuitar,
                TipoDireito.VisualizarRelatorio
            };

        /// <summary>
        /// Has no plain Adicionar or Atualizar. Between Visualizar and VisualizarRelatorio it lists
        /// three Manter rights covering purchases, purchase orders and inbound NFe.
        /// </summary>
        public static List<TipoDireito> DireitosMovimentacaoEntrada =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.ManterCompra,
                TipoDireito.ManterPedidoCompra,
                TipoDireito.ManterNfeEntrada,
                TipoDireito.VisualizarRelatorio
            };

        /// <summary>
        /// Has eleven entries: Visualizar, six Manter rights, three Permitir rights and
        /// VisualizarRelatorio. PermitirUltrapassarLimiteCredito also appears in
        /// DireitosPontoDeVenda.
        /// </summary>
        public static List<TipoDireito> DireitosMovimentacaoSaida =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.ManterDav,
                TipoDireito.ManterDavOs,
                TipoDireito.ManterNfeSaida,
                TipoDireito.ManterNfse,
                TipoDireito.ManterNotaManual,
                TipoDireito.ManterPreVenda,
                TipoDireito.PermitirVenderEstoqueSaldoNegativo,
                TipoDireito.PermitirAlterarItemPreVenda,
                TipoDireito.PermitirUltrapassarLimiteCredito,
                TipoDireito.VisualizarRelatorio
            };

        /// <summary>
        /// Has thirteen entries: Visualizar followed by twelve Permitir rights. Unlike most sets
        /// here, it has no VisualizarRelatorio entry.
        /// </summary>
        public static List<TipoDireito> DireitosPontoDeVenda =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.PermitirCancelarDocumentoFiscal,
                TipoDireito.PermitirDescontoAcrescimo,
                TipoDireito.PermitirVenderParaInadimplente,
                TipoDireito.PermitirAbrirGaveta,
                TipoDireito.PermitirVendaPrazo,
                TipoDireito.PermitirVendaCheque,
                TipoDireito.PermitirRecebimento,
                TipoDireito.PermitirTransferenciaMesaConta,
                TipoDireito.PermitirCancelarItemMesaConta,
                TipoDireito.PermitirRegistrarAfericao,
                TipoDireito.PermitirAlterarModoFuncionamentoPontoDeVenda,
                TipoDireito.PermitirUltrapassarLimiteCredito,
            };

        /// <summary>
        /// Uses specialised rights in place of the generic ones: file and inventory generation, a
        /// balance report, and adding and updating receitas. It has no plain Adicionar, Atualizar
        /// or VisualizarRelatorio.
        /// </summary>
        public static List<TipoDireito> DireitosSngpc =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.GerarArquivo,
                TipoDireito.GerarInventario,
                TipoDireito.VisualizarRelatorioBalanco,
                TipoDireito.AdicionarReceita,
                TipoDireito.AtualizarReceita
            };

        /// <summary>
        /// Uses the view, add and update trio plus the subsidy installment right and
        /// PermitirEstornar, without VisualizarRelatorio.
        /// </summary>
        public static List<TipoDireito> DireitosFarmaciaPopular =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.Adicionar,
                TipoDireito.Atualizar,
                TipoDireito.GerarParcelaSubsidioFarmaciaPopular,
                TipoDireito.PermitirEstornar
            };
    }
}
