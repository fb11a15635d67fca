/*
 * Collects, under one id, state percentage entries and the product or service codes they apply to.
 * Codes are deduplicated on insert and percentages are not.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais
{
    public class TributacaoEstadual
    {
        public TributacaoEstadual(int id)
        {
            Id = id;
            Percentuais = new List<PercentualEstadual>();
            CodigosProdutosServicos = new List<string>();
        }

        public void AdicionarPercentual(PercentualEstadual percentual)
            => Percentuais.Add(percentual);

        public void AdicionarCodigoProdutoServico(string codigoProdutoServico)
        {
            // string.Equals is an exact, case-sensitive match, so "A1" and "a1" are both kept.
            if (CodigosProdutosServicos.Any(c => c.Equals(codigoProdutoServico)) == false)
                CodigosProdutosServicos.Add(codigoProdutoServico);
        }

        public int Id { get; }
        /// <summary>
        /// Descricao is rebuilt from Id on each read, and Ativo is always true.
        /// </summary>
        public string Descricao => $"Tributação Estadual - {Id}";
        public bool Ativo => true;
        public List<PercentualEstadual> Percentuais { get; }
        public List<string> CodigosProdutosServicos { get; }
    }
}
