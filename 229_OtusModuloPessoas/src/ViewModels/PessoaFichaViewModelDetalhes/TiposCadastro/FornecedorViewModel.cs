/*
 * Handles the supplier role of a person record: whether the person is a supplier and which payment
 * form is attached. ProjectedAsViewModel first lets the base set Selecionado from the DTO, then
 * copies the DTO's payment form. The payment form then changes in one of two ways: a pick from the
 * "FormaPagamentoListaView" list, or the remove command. AtualizarDto writes the result into the
 * PessoaDto, either as a supplier null-object or as a new supplier DTO.
 */
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro
{
    public class FornecedorViewModel : TipoCadastro<FornecedorDto, FornecedorDtoNull>
    {
        public FornecedorViewModel(FornecedorDto dto) : base(dto)
        {
            // The remove command is enabled only while FormaPagamento holds something other than a
            // FormaPagamentoDtoNull.
            RemoverFormaPagamentoCommand = new DelegateCommand(RemoverFormaPagamento, PodeRemoverFormaPagamento);
        }

        private void RemoverFormaPagamento()
        {
            // Removal stores a null-object instead of null, so PodeRemoverFormaPagamento turns
            // false and AtualizarDto still gets a non-null value.
            FormaPagamento = new FormaPagamentoDtoNull();
        }

        private bool PodeRemoverFormaPagamento()
        {
            return !HelperObject.Is<FormaPagamentoDtoNull>(FormaPagamento);
        }

        /// <summary>
        /// A new parameter is built on every read, and its callback assigns the chosen item to
        /// FormaPagamento.
        /// </summary>
        public virtual SelecaoCommandParameter<FormaPagamentoDto> FormaPagamentoCommandParameter => new SelecaoCommandParameter<FormaPagamentoDto>("FormaPagamentoListaView",
            formaPagamento => { FormaPagamento = formaPagamento; }, true);

        public FormaPagamentoDto FormaPagamento
        {
            get { return GetProperty(() => FormaPagamento); }
            set { SetProperty(() => FormaPagamento, value); }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            FormaPagamento = Dto.FormaPagamento;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            if (pessoaDto == null) return;

            // A selected supplier becomes a fresh FornecedorDto that carries only FormaPagamento.
            // No other value from the original Dto is copied across.
            pessoaDto.Fornecedor = !Selecionado
                ? (FornecedorDto)new FornecedorDtoNull()
                : new FornecedorDto
                {
                    FormaPagamento = FormaPagamento
                };

            base.AtualizarDto(ref pessoaDto);
        }

        public bool MostrarFormaPagamento
        {
            // The value comes from DadosSistema.PodeExecutarFuncao for the Administrador and
            // AdministradorIndustria types. It is evaluated on every read and raises no change
            // notification.
            get { return DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)); }
        }

        public DelegateCommand RemoverFormaPagamentoCommand { get; set; }
    }
}
