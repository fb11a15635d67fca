/*
 * Backs the registration-record tab of a selected client. The view model holds one person DTO,
 * exposes it as Itens once projected and is always valid. The tab class passes the tab's title and
 * subtitle to its base.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.ViewModels;


namespace Otus.Modulo.RelacionamentoClientes.ViewModels.ClienteSelecionado
{
    public class FichaCadastralViewModel : ViewModelDtoBase<PessoaDto>
    {
        public PessoaDto Itens { get; set; }

        public FichaCadastralViewModel(PessoaDto dto)
            : base(dto)
        { }

        #region Overrides of ViewModelBase

        public override void ProjectedAsViewModel()
        {
            // Itens stays null until this projection runs.
            Itens = Dto;
        }
        #endregion

        #region Overrides of ViewModelDtoBase

        public override bool Valido
        {
            get { return true; }
        }

        #endregion
    }

    public class FichaCadastralAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaViewModelBase
    {
        public FichaCadastralAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel)
            : base("Ficha cadastral", "Dados da pessoa", viewModel)
        {
        }
    }
}
