/*
 * State tax rule with get-only properties, whose Produtos sequence lists the product Registro ids
 * it applies to.
 */
using System.Collections.Generic;

namespace TalriBex.IxdeTor.Objects
{
    public class TributacaoEstadual
    {
        public TributacaoEstadual(int id, int cfop, string codigoIdentificador, IEnumerable<PercentualEstadual> percentuais, IEnumerable<int> produtos)
        {
            Id = id;
            // Built once from the constructor's values; id 3, CFOP 5102 and code A give
            // "Tributação Estadual - 3 ( CFOP : 5102 / A)".
            Descricao = $"Tributação Estadual - {Id} ( CFOP : {cfop} / {codigoIdentificador})";
            Cfop = cfop;
            CodigoIdentificador = codigoIdentificador;
            Percentuais = percentuais;
            // Both sequences are kept as passed in; ProdutoServico searches Produtos with Contains
            // for every product it maps.
            Produtos = produtos;
        }

        public int Id { get; }
        public string Descricao { get; }
        public int Cfop { get; }
        public string CodigoIdentificador { get; }
        public IEnumerable<PercentualEstadual> Percentuais { get; }
        public IEnumerable<int> Produtos { get; }
    }
}
