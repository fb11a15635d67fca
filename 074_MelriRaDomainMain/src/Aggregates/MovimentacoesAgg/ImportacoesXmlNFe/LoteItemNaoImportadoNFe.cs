/*
 * Holds the batch number and the manufacture and expiry dates of an item not imported from an
 * NF-e. It can be built through the public constructor or fluently from Criar. Each ComX method
 * writes its value onto the current instance and returns a fresh copy from Build, so each call in
 * a chain acts on the copy made by the call before it.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe
{
    public class LoteItemNaoImportadoNFe
    {
        /// <summary>
        /// Used only by Criar, which leaves Numero null and both dates at DateTime.MinValue until
        /// they are set.
        /// </summary>
        private LoteItemNaoImportadoNFe()
        { }

        public LoteItemNaoImportadoNFe(string numero, DateTime dataFabricacao, DateTime dataValidade)
        {
            Numero = numero;
            DataFabricacao = dataFabricacao;
            DataValidade = dataValidade;
        }

        #region Propriedades

        public virtual string Numero { get; protected set; }
        public virtual DateTime DataFabricacao { get; protected set; }
        public virtual DateTime DataValidade { get; protected set; }

        #endregion

        public static LoteItemNaoImportadoNFe Criar() =>new LoteItemNaoImportadoNFe();

        public virtual LoteItemNaoImportadoNFe Build() => new LoteItemNaoImportadoNFe(Numero, DataFabricacao, DataValidade);

        public virtual LoteItemNaoImportadoNFe ComNumero(string numero)
        {
            Numero = numero;
            return Build();
        }
        public virtual LoteItemNaoImportadoNFe ComDataFabricacao(DateTime dataFabricacao)
        {
            DataFabricacao = dataFabricacao;
            return Build();
        }

        public virtual LoteItemNaoImportadoNFe ComDataValidade(DateTime dataValidade)
        {
            DataValidade = dataValidade;
            return Build();
        }
    }
}
