/*
 * Manages the payment list of an MDF-e. ProjectedAsViewModel copies the DTO's payments into a
 * Lista. Payments are added through PagamentoFichaView, removed by command, and written back by
 * AtualizarDto.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class PagamentoViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        public PagamentoViewModel(ManifestoEletronicoDocumentoFiscalDto dto) :
            base(dto)
        {
            RemoverCommand = new DelegateCommand<PagamentoMdfeDto>(Remover, PodeRemover);
        }

        bool PodeRemover(PagamentoMdfeDto arg)
        {
            return HelperObject.IsNotNull(arg);
        }

        void Remover(PagamentoMdfeDto obj)
        {
            Pagamentos.Remover(obj);
        }

        /// <summary>
        /// Each payment returned by the form is appended to the list; the parameter is rebuilt on
        /// every read.
        /// </summary>
        public ISelecaoCommandParameter AdicionarCommandParameter => new SelecaoCommandParameter<PagamentoMdfeDto>("PagamentoFichaView",
            (dto) =>
            {
                Pagamentos.Adicionar(dto);
            }, true);

        public Lista<PagamentoMdfeDto> Pagamentos
        {
            get { return GetProperty(() => Pagamentos); }
            set { SetProperty(() => Pagamentos, value); }
        }

        /// <summary>
        /// Starts from a new Lista so reloading does not merge with earlier payments.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Pagamentos = new Lista<PagamentoMdfeDto>();

            Pagamentos.Adicionar(Dto.Pagamentos);
        }

        /// <summary>
        /// The DTO's payments are replaced with the current list before the base class applies its
        /// own updates.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var d = dto as ManifestoEletronicoDocumentoFiscalDto;

            d.Pagamentos = Pagamentos.Itens;

            base.AtualizarDto(ref d);
        }

        public ICommand<PagamentoMdfeDto> RemoverCommand { get; set; }
    }
}
