/*
 * Common base of the configuration entry view models. It copies the DTO's title into a bindable
 * Titulo property, which the subclasses' Dto getters send back.
 */
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using DevExpress.Mvvm;
using System.Linq.Expressions;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public abstract class TipoViewModelBase : BindableBase
    {
        protected TipoViewModelBase(TipoDto dto)
        {
            Titulo = dto.Titulo;
        }

        public string Titulo
        {
            get
            {
                return GetProperty<string>(() => Titulo);
            }
            set
            {
                SetProperty(() => Titulo, value);
            }
        }
    }
}
