/*
 * Edits one payment of a PagamentoMdfeDto: the responsible party, the document, the contract total
 * and a list of installments. Numero, Vencimento, Valor and AVista form a draft installment.
 * AdicionarParcelaCommand turns the draft into a ParcelaPagamentoMdfeDto once its guard passes,
 * and RemoverParcelaCommand drops the installment passed to it. ProjectedAsViewModel creates
 * Parcelas and seeds it from the Dto, and both commands work on that list. AtualizarDto then
 * copies the fields and the current installments back into the DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.TiposDocumentos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.PagamentosViewModel
{
    public class ItemPagamentoViewModel : ViewModelDtoBase<PagamentoMdfeDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Tipos de documentos.
        /// </summary>
        public TiposDocumentoContratanteCombobox TiposDocumento { get; set; }
            = new TiposDocumentoContratanteCombobox();

        /// <summary>
        /// ViewModel para pagamento
        /// </summary>
        /// <param name="dto"></param>
        public ItemPagamentoViewModel(PagamentoMdfeDto dto) : base(dto)
        {
            // PodeAdicionarParcela decides whether adding is enabled; AdicionarParcela still
            // checks for duplicate numbers on its own.
            AdicionarParcelaCommand = new DelegateCommand(AdicionarParcela, PodeAdicionarParcela);
            // The installment to remove arrives as the command parameter, and a null parameter
            // keeps the command disabled.
            RemoverParcelaCommand = new DelegateCommand<ParcelaPagamentoMdfeDto>(RemoverParcela, PodeRemoverParcela);
        }

        /// <summary>
        /// Verificar se pode remover comando parcela
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool PodeRemoverParcela(ParcelaPagamentoMdfeDto arg)
        {
            return arg.IsNotNull();
        }

        /// <summary>
        /// Remover parcelas da lista.
        /// </summary>
        /// <param name="obj"></param>
        private void RemoverParcela(ParcelaPagamentoMdfeDto obj)
        {
            Parcelas.Remover(obj);
        }


        /// <summary>
        /// Verificar se pode adicionar o comando parcelas
        /// </summary>
        /// <returns></returns>
        private bool PodeAdicionarParcela()
        {
            // All three draft fields must be set: a positive number, a due date other than
            // DateTime.MinValue and a positive value. With Numero 2, Vencimento today and Valor 0,
            // the command stays disabled.
            return
                Numero > 0 &&
                Vencimento != DateTime.MinValue &&
                Valor > 0;
        }

        /// <summary>
        /// Adicionar parcelas
        /// </summary>
        private void AdicionarParcela()
        {
            try
            {
                // Installment numbers stay unique in the list. Adding number 2 when a 2 already
                // exists throws before anything is added, and the catch below hands the exception
                // to ShowLastException.
                var exists = Parcelas.Itens.Any(parcela => parcela.Numero == Numero);
                if (exists)
                    throw new Exception($"Já existe parcela com número {Numero} na lista.");

                Parcelas.Adicionar(new ParcelaPagamentoMdfeDto
                {
                    AVista = AVista,
                    Numero = Numero,
                    Valor = Valor,
                    Vencimento = Vencimento
                });

                // Resets the draft after a successful add. Numero and Valor go back to 0, which
                // fails the guard until new values are typed, and the due date returns to today.
                AVista = false;
                Valor = 0;
                Numero = 0;
                Vencimento = DateTime.Today;
            }
            catch (Exception exception)
            {
                // Duplicate-number errors and any exception from the list calls end here instead
                // of escaping the command.
                exception.ShowLastException();
            }
        }


        #region Propriedades

        /// <summary>
        /// A vista
        /// </summary>
        public bool AVista
        {
            get => GetProperty(() => AVista);
            set => SetProperty(() => AVista, value);
        }

        /// <summary>
        /// Número
        /// </summary>
        public int Numero
        {
            get => GetProperty(() => Numero);
            set => SetProperty(() => Numero, value);
        }

        /// <summary>
        /// Vencimento
        /// </summary>
        public DateTime Vencimento
        {
            get => GetProperty(() => Vencimento);
            set => SetProperty(() => Vencimento, value);
        }

        /// <summary>
        /// Valor
        /// </summary>
        public decimal Valor
        {
            get => GetProperty(() => Valor);
            set => SetProperty(() => Valor, value);
        }

        /// <summary>
        /// Nome do responsável
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Responsável' é obrigatório.")]
        public string Responsavel
        {
            get => GetProperty(() => Responsavel);
            set => SetProperty(() => Responsavel, value);
        }

        /// <summary>
        /// Documento
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Documento' é obrigatório.")]
        public string Documento
        {
            get => GetProperty(() => Documento);
            set => SetProperty(() => Documento, value);
        }

        /// <summary>
        /// Valor total do contrato
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Valor total do contrato' deve ser maior que zero.")]
        public decimal ValorTotal
        {
            get => GetProperty(() => ValorTotal);
            set => SetProperty(() => ValorTotal, value);
        }

        /// <summary>
        /// Parcelas
        /// </summary>
        public Lista<ParcelaPagamentoMdfeDto> Parcelas
        {
            get => GetProperty(() => Parcelas);
            set => SetProperty(() => Parcelas, value);
        }

        #endregion

        #region Implementacao abstrata

        public override void ProjectedAsViewModel()
        {
            // Starts the draft due date at today, so the guard's DateTime.MinValue check passes
            // from the start.
            Vencimento = DateTime.Today;
            // A new list replaces any earlier one and then receives the DTO's installments;
            // AtualizarDto later writes this list's items back.
            Parcelas = new Lista<ParcelaPagamentoMdfeDto>();
            Parcelas.Adicionar(Dto.Parcelas);

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // T must be PagamentoMdfeDto, or this cast throws.
            var dtoPagamento = (PagamentoMdfeDto)(object)dto;

            dtoPagamento.Responsavel = Responsavel;
            dtoPagamento.Documento = Documento;
            // The foreign flag is taken from the document type currently selected in
            // TiposDocumento.
            dtoPagamento.Estrangeiro = TiposDocumento.ItemSelecionado.Is<IdEstrangeiro>();
            dtoPagamento.ValorContrato = ValorTotal;
            // All returns true on an empty sequence, so a payment with no installments is written
            // with AVista true.
            dtoPagamento.AVista = Parcelas.Itens.All(x => x.AVista); // Todas as parcelas tem que ser a vista
            dtoPagamento.Parcelas = Parcelas.Itens;

            base.AtualizarDto(ref dtoPagamento);
        }

        #endregion

        #region Propriedades de interfaces

        public string ToTituloLista()
        {
            return "Pagamentos";
        }

        public string ToTituloFicha()
        {
            return "Pagamento";
        }

        #endregion

        public IFormulario CriarFormulario()
        {
            // Passing false means PagamentoFormulario skips its extra Viagens acobertadas tab.
            return new PagamentoFormulario(Dto, false);
        }

        /// <summary>
        /// Command para parcelas
        /// </summary>
        public System.Windows.Input.ICommand AdicionarParcelaCommand { get; set; }

        /// <summary>
        /// Receives the installment to remove as its typed parameter.
        /// </summary>
        public ICommand<ParcelaPagamentoMdfeDto> RemoverParcelaCommand { get; set; }
    }
}
