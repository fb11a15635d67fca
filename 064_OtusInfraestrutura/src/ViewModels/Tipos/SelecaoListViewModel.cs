/*
 * Base and generic view models for a field that selects several records. The generic class gives
 * the view a command parameter. When records are chosen, its callback stores them in Lista and
 * writes a summary into Descricao. RemoverCommand clears both through the overridable Remover.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public abstract class SelecaoListViewModel : TipoViewModelBase
    {
        protected SelecaoListViewModel(TipoDto dto, string view, bool podeRemover = true) : base(dto)
        {
            View = view;
            PodeRemover = podeRemover;
            // The can-execute lambda reads PodeRemover each time it is queried, so a subclass can
            // change the flag after construction.
            RemoverCommand = new DelegateCommand(Remover, () => PodeRemover);
        }

        #region Propriedades

        public bool PodeRemover { get; protected set; }

        protected virtual void Remover()
        {
            Descricao = null;
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string View { get; }

        public ISelecaoCommandParameter SelecaoCommandParameter { get; set; }

        public ICommand RemoverCommand { get; set; }

        #endregion
    }

    public class SelecaoListViewModel<T> : SelecaoListViewModel where T : EntityBaseDto
    {
        public IEnumerable<T> Lista { get; protected set; } = Enumerable.Empty<T>();

        public SelecaoListViewModel(SelecaoDto dto, string view, bool podeRemover = true) : base(dto, view, podeRemover)
        {
            var selecaoCommand = new SelecaoCommandParameter<IEnumerable<T>>(View, p =>
            {
                Lista = p.ToListEmptyWhenNull();

                // The summary depends on the count: no records gives "Nenhum registro
                // selecionado", one gives that record's ToText, and three gives "3 registros
                // selecionados".
                Descricao = Lista.Any() ? Lista.Count() > 1 ? $"{Lista.Count()} registros selecionados" : $"{Lista.FirstOrDefault().ToText}" : "Nenhum registro selecionado";
            });

            // The flag is added once here, so every selection made through this parameter carries
            // "Relatorio" set to true.
            selecaoCommand.Parametros.Add("Relatorio", true);

            SelecaoCommandParameter = selecaoCommand;
        }

        protected override void Remover()
        {
            // The base call clears Descricao, and Lista is then reset, so the summary and the
            // records are emptied together.
            base.Remover();
            Lista = Enumerable.Empty<T>();
        }
    }
}
