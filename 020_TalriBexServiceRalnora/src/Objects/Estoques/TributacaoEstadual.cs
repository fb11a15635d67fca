/*
 * State taxation rule that lists which raw product codes it applies to.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class TributacaoEstadual
    {
        public TributacaoEstadual(int id, int codigoCst, int cfop, string codigoIdentificador, IEnumerable<PercentualEstadual> percentuais, IEnumerable<string> produtos)
        {
            Id = id;
            // Builds the label from the Id and the CST, so id 3 with CST 60 gives "Tributação
            // Estadual - 3 (60)".
            Descricao = $"Tributação Estadual - {Id} ({codigoCst})";
            Cfop = cfop;
            CodigoIdentificador = codigoIdentificador;
            Percentuais = percentuais;
            Produtos = produtos;
        }

        public int Id { get; }
        public string Descricao { get; }
        public int Cfop { get; }
        public string CodigoIdentificador { get; }
        public IEnumerable<PercentualEstadual> Percentuais { get; }
        /// <summary>
        /// Raw stock codes matched with Contains in SetarProdutoEServico. The first rule that lists
        /// a code is the one applied.
        /// </summary>
        public IEnumerable<string> Produtos { get; }
    }
}
