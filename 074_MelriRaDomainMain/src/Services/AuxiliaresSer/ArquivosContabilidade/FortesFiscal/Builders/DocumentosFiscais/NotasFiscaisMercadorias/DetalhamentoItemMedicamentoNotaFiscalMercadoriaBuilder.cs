/*
 * Turns one fiscal document item into Itm records, one for each lot entry in the item's stock
 * movement. A caller takes the shared builder from GetInstance, sets the item with ComItem, and
 * then calls Build. The item stays stored on that shared instance until the next ComItem call, so
 * Build always works on the last item that was set. Each record copies lot number, manufacture and
 * expiry dates, and lot quantity. The substitution-tax base modality and maximum consumer price
 * are taken from the item and are the same on every record.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class DetalhamentoItemMedicamentoNotaFiscalMercadoriaBuilder
    {
        private static DetalhamentoItemMedicamentoNotaFiscalMercadoriaBuilder _instance;

        public virtual IItemDocumentoFiscalProduto Item { get; protected set; }

        private DetalhamentoItemMedicamentoNotaFiscalMercadoriaBuilder()
        {
            
        }

        public static DetalhamentoItemMedicamentoNotaFiscalMercadoriaBuilder GetInstance()
        {
            // The builder is created on the first call and reused after that, so every caller
            // shares one instance and its Item.
            return _instance ?? (_instance = new DetalhamentoItemMedicamentoNotaFiscalMercadoriaBuilder());
        }

        public virtual DetalhamentoItemMedicamentoNotaFiscalMercadoriaBuilder ComItem(IItemDocumentoFiscalProduto item)
        {
            Item = item;
            return this;
        }

        public virtual IEnumerable<Itm> Build()
        {
            // Only movement entries that implement IItemEstoqueLote produce a record, and all
            // other entries are skipped. The as-cast result is dereferenced directly, so the
            // movement must be an EstoqueBaseMovimentacao. When HelperObject.To yields a
            // substitution percentual, its modality code is used; otherwise the code from
            // ModalidadesBaseCalculoST entry 4 is used. The price is read from the product after
            // it is converted to MedicamentoHistorico.
            return (Item.EstoqueMovimentacao as EstoqueBaseMovimentacao).Itens.OfType<IItemEstoqueLote>()
                .Select(a => Itm.Criar().ComNumeroLote(a.Numero).ComDataFabricacao(a.DataFabricacao)
                    .ComDataValidade(a.DataValidade).ComQuantidadeItensLote(a.Quantidade)
                    .ComModalidadeBaseCalculoSt(HelperObject.To<IPercentualSubstituicaoTributaria>(Item.Percentual)?.ModalidadeBaseCalculoSt.Codigo ?? ModalidadesBaseCalculoST.ObterPorCodigo(4).Codigo)
                    .ComPrecoMaximoConsumidor(HelperObject.To<MedicamentoHistorico>(Item.ProdutoServico).PrecoMaximoConsumidor)).ToListEmptyWhenNull();
        }
    }
}
