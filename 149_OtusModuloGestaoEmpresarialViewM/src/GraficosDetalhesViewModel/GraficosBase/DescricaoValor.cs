/*
 * Pairs a text label with a decimal amount; the period totals build lists of these, such as
 * "Entradas" and "Saídas".
 */
namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase
{
    public class DescricaoValor
    {
        public DescricaoValor(string descricao, decimal valor)
        {
            Descricao = descricao;
            Valor = valor;
        }

        public string Descricao { get; protected set; } 
        public decimal Valor { get; protected set; } 
    }
}
