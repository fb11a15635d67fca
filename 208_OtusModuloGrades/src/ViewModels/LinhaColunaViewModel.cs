/*
 * Wraps one LinhaColunaDto as a selected entry. It keeps the DTO, copies its description into a
 * bindable property and exposes the supplied removal callback as a command.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using System;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Grades;

    public class LinhaColunaViewModel : BindableBase
    {
        #region Constructors

        public LinhaColunaViewModel(LinhaColunaDto dto, Action<object> removerLinhaColunaSelecionada)
        {
            Dto = dto;
            Descricao = dto.Descricao;
            // The command passes its parameter straight to the callback; LinhasColunas supplies a
            // callback that removes that parameter from its selected list.
            RemoverLinhaColunaSelecionadaCommand = new DelegateCommand<object>(removerLinhaColunaSelecionada);
        }

        #endregion Constructors

        #region Properties

        public LinhaColunaDto Dto { get; protected set; }
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public System.Windows.Input.ICommand RemoverLinhaColunaSelecionadaCommand { get; set; }

        #endregion Properties
    }
}
