/*
 * Settable description of one parameter: a title, a value with its Type, an optional string list,
 * a bool value, a DevExpress DelegateCommand for searching, a view name and the object that the
 * search selected.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class Parametro : IParametro
    {
        public string Titulo { get; set; }

        public object Valor { get; set; }

        public Type Tipo { get; set; }

        public List<string> Lista { get; set; }

        public bool ValorBool { get; set; }

        public DelegateCommand<object> PesquisarObjetoCommand { get; set; }

        public string NomeDaView { get; set; }

        public object ObjetoSelecionadoDaPesquisa { get; set; }
    }
}
