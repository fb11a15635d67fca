/*
 * Turns the import items of one fiscal document into Onm records, one for each addition of each
 * import declaration on each item. Callers get the shared instance from GetInstance, set the
 * document with ComDocumentoFiscal and then call Build. The document stays on the shared instance
 * between calls, so each caller sees the last document set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class OperacoesImportacaoNotaFiscalMercadoriaBuilder
    {
        private static OperacoesImportacaoNotaFiscalMercadoriaBuilder _instance = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OperacoesImportacaoNotaFiscalMercadoriaBuilder()
        {

        }

        public virtual DocumentoFiscal DocumentoFiscal { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OperacoesImportacaoNotaFiscalMercadoriaBuilder GetInstance()
        {
            // The instance is created on the first call and reused after that, so all callers
            // share one builder and its DocumentoFiscal.
            return _instance ?? (_instance = new OperacoesImportacaoNotaFiscalMercadoriaBuilder());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OperacoesImportacaoNotaFiscalMercadoriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        /// <summary>
        /// Build needs ComDocumentoFiscal to have run first. Items that do not implement the import
        /// interface are skipped. Each remaining item is paired with each of its declarations and
        /// then each addition, giving one Onm per addition. For example, an item with 2
        /// declarations of 3 additions each yields 6 records, and every one carries that item's PIS
        /// and COFINS values, which are zero when the value is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Onm> Build() => DocumentoFiscal.Itens.OfType<IItemDocumentoFiscalProdutoImportacao>().SelectMany(item => item.Declaracoes, (item, declaracao) => new { item, declaracao }).SelectMany(a => a.declaracao.Adicoes, (a, adicao) => Onm
                .Criar()
                .ComNumeroDocumento(a.declaracao.Numero)
                .ComValorPagoPis(a.item.PIS.To< IValor >()?.Valor ?? decimal.Zero)
                .ComValorPagoCofins(a.item.COFINS.To< IValor >()?.Valor ?? decimal.Zero)
                .ComNumeroAtoConcessorio(adicao.NumeroDrawback))
                .ToList()
                .ToListEmptyWhenNull();
    }
}
