/*
 * Describes one parameter: a title, a value and its Type, an optional string list, a boolean
 * value, a DevExpress search command, a view name and the selected search result.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using System;
    using System.Collections.Generic;
    using DevExpress.Mvvm;

    public interface IParametro
    {
        string Titulo { get; }
        object Valor { get; }
        Type Tipo { get; set; }
        List<string> Lista { get; set; }
        bool ValorBool { get; set; }
        DelegateCommand<object> PesquisarObjetoCommand { get; set; }
        string NomeDaView { get; set; }
        object ObjetoSelecionadoDaPesquisa { get; set; }
    }
}
