/*
 * Wraps one grade line for binding: the constructor copies the line DTO, AtivarDesativarCommand
 * flips Ativo, and ObterDto builds a new DTO from the current values when the grade is saved.
 */
namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using ICommand = System.Windows.Input.ICommand;

    public class ProdutoEcommerceGradeLinhaViewModel : BindableBase
    {
        #region ctor

        public ProdutoEcommerceGradeLinhaViewModel(GradeLinhaProdutoSincronizacaoEcommerceDto dto)
        {
            Ativo = dto.Ativo;
            Quantidade = dto.Quantidade;
            Descricao = dto.Descricao;
            GradeLinhaReferencia = dto.GradeLinhaReferencia;

            AtivarDesativarCommand = new DelegateCommand(() =>
            {
                Ativo = !Ativo;
            });
        }

        #endregion

        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            set
            {
                // The callback runs when the value changes, so views bound to AtivoToText refresh
                // along with Ativo.
                SetProperty(() => Ativo, value, () =>
                {
                    RaisePropertyChanged(() => AtivoToText);
                });
            }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        /// <summary>
        /// Derived text with no backing field; its change notice comes from the Ativo setter.
        /// </summary>
        public string AtivoToText => Ativo ? "Sim" : "Não";

        public string Descricao { get; set; }

        public string GradeLinhaReferencia { get; set; }

        #region Methods

        public GradeLinhaProdutoSincronizacaoEcommerceDto ObterDto()
        {
            // Ordem is always written as 0, since this view model keeps no order of its own.
            return new GradeLinhaProdutoSincronizacaoEcommerceDto()
            {
                Descricao = Descricao,
                Quantidade = Quantidade,
                Ativo = Ativo,
                Ordem = 0,
                GradeLinhaReferencia = GradeLinhaReferencia
            };
        }

        #endregion

        #region Commands

        public ICommand AtivarDesativarCommand { get; set; }

        #endregion
    }
}
