/*
 * A state-taxation filter: it keeps a callback and builds a parameter that opens
 * "TributacaoEstadualListaView" and passes the chosen TributacaoEstadualDto back to that callback.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroTributacaoEstadualViewModel : TributacaoEstadual, IFiltroViewModel
    {
        private readonly Action<TributacaoEstadualDto> _resultado;

        public FiltroTributacaoEstadualViewModel(Action<TributacaoEstadualDto> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Tributações estaduais"; }
        }

        public ISelecaoCommandParameter Parametro
        {
            get { return new SelecaoCommandParameter<TributacaoEstadualDto>("TributacaoEstadualListaView", o => _resultado(o), true); }
        }
    }
}
