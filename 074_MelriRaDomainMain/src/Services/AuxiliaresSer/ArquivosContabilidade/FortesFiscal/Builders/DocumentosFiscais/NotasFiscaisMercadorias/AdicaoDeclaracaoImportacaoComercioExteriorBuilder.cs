/*
 * Turns the import declaration additions on one fiscal-document product item into Aip records for
 * the Fortes Fiscal accounting file. Callers fetch the one lazily created shared instance with
 * GetInstance, set its item with ComItem, and then call Build. The item stays on that shared
 * instance, so ComItem must run before Build, and each call replaces the item for every holder of
 * the instance.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class AdicaoDeclaracaoImportacaoComercioExteriorBuilder
    {
        private static AdicaoDeclaracaoImportacaoComercioExteriorBuilder _instance;

        private AdicaoDeclaracaoImportacaoComercioExteriorBuilder()
        {

        }


        public virtual IItemDocumentoFiscalProdutoImportacao Item { get; protected set; }


        public static AdicaoDeclaracaoImportacaoComercioExteriorBuilder GetInstance()
        {
            return _instance ?? (_instance = new AdicaoDeclaracaoImportacaoComercioExteriorBuilder());
        }


        public virtual AdicaoDeclaracaoImportacaoComercioExteriorBuilder ComItem(IItemDocumentoFiscalProdutoImportacao item)
        {
            Item = item;

            return this;
        }


        public virtual IEnumerable<Aip> Build()
        {

            // Additions are flattened in order, declaration by declaration: one declaration with
            // two additions and another with one give three records. Every record repeats the
            // item's purchase order number and order item, and each addition number is converted
            // to text.
            return Item.Declaracoes.SelectMany(a => a.Adicoes.Select(i => Aip.Criar().ComNumeroAdicao(i.Numero.ToString())
                                                                          .ComCodigoFabricante(i.CodigoFabricante)
                                                                          .ComValorDesconto(i.ValorDesconto)
                                                                          .ComNumeroPedido(Item.NumeroPedidoCompra)
                                                                          .ComItemPedido(Item.NumeroItemPedidoCompra)
                                                                          .ComNumeroDrawback(i.NumeroDrawback))).ToListEmptyWhenNull();
        }

    }
}
