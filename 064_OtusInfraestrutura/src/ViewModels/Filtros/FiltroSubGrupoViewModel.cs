/*
 * A sub-group filter: its parameter opens "ProdutoServicoSubGrupoListaView" and passes the
 * selected SubGrupoDto to the callback it was constructed with.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroSubGrupoViewModel : SubGrupo, IFiltroViewModel
    {
        private readonly Action<SubGrupoDto> _resultado;

        public FiltroSubGrupoViewModel(Action<SubGrupoDto> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Sub grupos"; }
        }

        public ISelecaoCommandParameter Parametro
        {
            get
            {
                // The view name refers to produto/serviço sub groups. A new parameter object is
                // built each time Parametro is read.
                return new SelecaoCommandParameter<SubGrupoDto>("ProdutoServicoSubGrupoListaView", o => _resultado(o), true);
            }
        }
    }
}
