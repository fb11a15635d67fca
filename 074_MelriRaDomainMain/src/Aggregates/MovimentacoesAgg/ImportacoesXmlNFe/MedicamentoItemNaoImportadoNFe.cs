/*
 * Holds the Anvisa product code, the maximum consumer price and the batch of a medicine item not
 * imported from an NF-e. It can only be built through Criar and the fluent ComX methods. Each ComX
 * call sets its field on the current instance and returns a new copy from Build, so
 * Criar().ComCodigoProdutoAnvisa(c).ComLote(l) yields an object holding both values.
 */
using MelriRa.Infrastructure.Crosscutting.Common.Utils;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe
{
    public class MedicamentoItemNaoImportadoNFe
    {
        private MedicamentoItemNaoImportadoNFe()
        { }
        
        /// <summary>
        /// Reached only through Build. The batch is stored by reference, so each copy shares the
        /// same LoteItemNaoImportadoNFe instance as its source.
        /// </summary>
        private MedicamentoItemNaoImportadoNFe(string codigoProdutoAnvisa, decimal precoMaximoConsumidor, LoteItemNaoImportadoNFe lote)
        {
            CodigoProdutoAnvisa = codigoProdutoAnvisa;
            PrecoMaximoConsumidor = precoMaximoConsumidor;
            Lote = lote;
        }

        #region Propriedades

        public virtual string CodigoProdutoAnvisa { get; protected set; }
        public virtual decimal PrecoMaximoConsumidor { get; protected set; }
        public virtual LoteItemNaoImportadoNFe Lote { get; protected set; }

        #endregion

        /// <summary>
        /// Starts a build with the code and batch null and the price at 0.
        /// </summary>
        public static MedicamentoItemNaoImportadoNFe Criar() => new MedicamentoItemNaoImportadoNFe();

        public virtual MedicamentoItemNaoImportadoNFe Build() => 
            new MedicamentoItemNaoImportadoNFe(CodigoProdutoAnvisa, PrecoMaximoConsumidor, Lote);

        public virtual MedicamentoItemNaoImportadoNFe ComCodigoProdutoAnvisa(string codigoProdutoAnvisa)
        {
            CodigoProdutoAnvisa = codigoProdutoAnvisa;
            return Build();
        }

        public virtual MedicamentoItemNaoImportadoNFe ComPrecoMaximoConsumidor(decimal precoMaximoConsumidor)
        {
            PrecoMaximoConsumidor = precoMaximoConsumidor;
            return Build();
        }

        public virtual MedicamentoItemNaoImportadoNFe ComLote(LoteItemNaoImportadoNFe lote)
        {
            Lote = lote;
            return Build();
        }
    }
}
