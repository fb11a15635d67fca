/*
 * Maps the export details of one outgoing product item to Cei records, one per detail, carrying
 * the drawback number, export registration number, export invoice access key and exported
 * quantity. Callers take the shared instance, set the item with ComItem, then call Build.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class ControleExportacaoBuilder
    {
        private static ControleExportacaoBuilder _controleExportacaoBuilder;

        private ControleExportacaoBuilder()
        {
        }

        public virtual IItemDocumentoFiscalSaidaProdutoExportacao Item { get; protected set; }

        public static ControleExportacaoBuilder GetInstance()
        {
            // Creates the instance on the first call and returns that same instance afterwards.
            return _controleExportacaoBuilder ?? (_controleExportacaoBuilder = new ControleExportacaoBuilder());
        }

        public virtual ControleExportacaoBuilder ComItem(IItemDocumentoFiscalSaidaProdutoExportacao item)
        {
            // Every caller shares this instance, so this replaces any item set earlier.
            Item = item;
            return this;
        }

        public virtual IEnumerable<Cei> Build()
        {
            return Item.DetalhesExportacao.Select(e => Cei.Criar().ComNumeroDrawback(e.NumeroDrawback).ComNumeroRegistroExportacao(e.NumeroRegistroExportacao)
                .ComChaveEletronica(e.ChaveAcessoNfeExportacao).ComQuantidadeExportada(e.QuantidadeExportacao)).ToListEmptyWhenNull();
        }
    }
}
