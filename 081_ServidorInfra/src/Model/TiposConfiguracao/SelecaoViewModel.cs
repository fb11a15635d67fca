/*
 * Models a configuration entry that references another record chosen through a selection view. The
 * base keeps the reference id and its display text. It builds a selection command parameter tied
 * to the given view, whose callback copies the picked item's Id and ToText, and it offers a
 * command that clears both. The generic subclass fixes the entity type and creates that parameter
 * at construction.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class SelecaoViewModelBase : TipoViewModelBase
    {
        private readonly string _view;

        public SelecaoViewModelBase(SelecaoDto dto, string view)
            :base(dto)
        {
            _view = view;
            Referencia = dto.Referencia;
            // Blank or whitespace descriptions become null, the same state Remover leaves behind.
            DescricaoReferencia = string.IsNullOrWhiteSpace(dto.DescricaoReferencia) ? null : dto.DescricaoReferencia;

            RemoverCommand = new DelegateCommand(Remover);
        }

        private void Remover()
        {
            Referencia = string.Empty;
            DescricaoReferencia = null;
        }

        public string Referencia { get; set; }

        public string DescricaoReferencia
        {
            get { return GetProperty<string>(() => DescricaoReferencia); }

            set { SetProperty(() => DescricaoReferencia, value); }
        }

        public ISelecaoCommandParameter SelecaoCommandParameter { get; protected set; }

        public SelecaoCommandParameter<T> SelecaoCommand<T>()
            where T : EntityDto
        {
            var commandParameter = new SelecaoCommandParameter<T>(_view, p =>
            {
                // Runs when an item is picked and replaces both fields with that item's id and
                // display text.
                Referencia = p.Id;
                DescricaoReferencia = p.ToText;
            }, true);

            return commandParameter;
        }

        public ICommand RemoverCommand { get; set; }
    }

    public class SelecaoViewModel<T> : SelecaoViewModelBase
        where T : EntityDto
    {
        public SelecaoViewModel(SelecaoDto dto, string view)
            : base(dto, view)
        {
            SelecaoCommandParameter = SelecaoCommand<T>();
        }
    }
}
