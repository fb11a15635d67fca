/*
 * Settable choices: four flags for which data kinds to convert, matching ISistema's four
 * PodeConverter properties, plus the selected ISistema.
 */
namespace TalriBex.Framework.Systems.Interfaces.Views
{
    public interface IConfiguracaoSistema
    {
        bool ConverterPessoa { get; set; }
        bool ConverterProdutoEServico { get; set; }
        bool ConverterMovimentacaoDeEntradaESaida { get; set; }
        bool ConverterMovimentacaoFinanceira { get; set; }

        ISistema SistemaSelecionado { get; set; }
    }
}
