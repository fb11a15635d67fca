/*
 * Builds the standard set of movement sequences for one company, one sequence per document type,
 * by driving SequenciaMovimentacaoFactory through FluentFactory. For each entry a new chain starts
 * with Init(), takes the company reference and a TipoSequenciaMovimentacao value, and then Criar()
 * produces the sequence. The twenty results are gathered into a list in the order they are written
 * and returned together. NFe, NFCe, PedidoCompra and RpsNFSe have their own sequence classes, but
 * they are not part of this set.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    /// <summary>
    /// Holds only the static Obter method and keeps no state of its own.
    /// </summary>
    public class SequenciasMovimentacaoPadrao
    {
        /// <summary>
        /// Sequenciais padrões para venda.
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<SequenciaMovimentacao> Obter(string empresaReferencia)
        {
            // Every item repeats the same chain. Init() starts the builder, SetarEmpresaReferencia
            // receives the string reference as given, and SetarTipoSequenciaMovimentacao chooses
            // the kind before Criar() builds it. No counter or series is set here, so those values
            // come from whatever the factory supplies for each type. To add a default kind, append
            // another chain with its enum value. Duplicates are not filtered, so listing a type
            // twice yields two sequences of that type.
            var sequencias = new List<SequenciaMovimentacao>
            {
                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.Os).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.OrcamentoAssistenciaTecnica).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.PedidoVenda).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.NFSe).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.Orcamento).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.GNRE).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.FinanceiroTituloPagar).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.PreVenda).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.FinanceiroTituloReceber).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.RomaneioCarga).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.OrcamentoIndustria).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.OrdemProducao).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.LancamentoContabil).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.NotaEntradaImportada).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.MDFeEmitido).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.ConhecimentoTransporteEletronico).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.Consignacao).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.DevolucaoVenda).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.Comanda).Criar(),

                FluentFactory<SequenciaMovimentacaoFactory>.Init().
                SetarEmpresaReferencia(empresaReferencia).
                SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao.RomaneioConhecimentoTransporteEletronico).Criar(),
            };

            // The list is fully built before it is returned, so all twenty sequences already exist
            // when Obter returns. Each call hands back a new list, and this method does not
            // persist anything.
            return sequencias;
        }
    }
}
