/*
 * Describes a selectable system: text for its description and database type, a custom navigation
 * string, and four WPF Visibility values for showing each conversion option.
 */
using System.Windows;

namespace TalriBex.Framework.Systems.Interfaces
{
    public interface ISistema
    {
        string Descricao { get; }
        string TipoBancoDeDados { get; }
        Visibility PodeConverterPessoa { get; }
        Visibility PodeConverterProdutoEServico { get; }
        Visibility PodeConverterMovimentacaoDeEntradaESaida { get; }
        Visibility PodeConverterMovimentacaoFinanceira { get; }

        string NavegacaoPersonalizada { get; }
    }
}
