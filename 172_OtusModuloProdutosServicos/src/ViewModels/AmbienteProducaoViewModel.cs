/*
 * Holds the production printer of a company product/service for editing. On projection the printer
 * is copied from the DTO into the bindable Impressora property. The user can pick one from a list
 * view through the selection parameter or clear it with the remove command. AtualizarDto writes
 * the printer back into the DTO and then runs the base update.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class AmbienteProducaoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        public AmbienteProducaoViewModel(ProdutoServicoEmpresaDto dto) : base(dto)
        {
            RemoverImpressoraCommand = new DelegateCommand(RemoverImpressora);
        }
        private void RemoverImpressora()
        {
            // Clearing assigns an ImpressoraDtoNull instance instead of null, so the DTO still
            // receives an ImpressoraDto object when AtualizarDto copies the property.
            Impressora = new ImpressoraDtoNull();
        }
        /// <summary>
        /// A new parameter object is built on each read, and its lambda writes the printer picked
        /// in "ImpressoraListaView" into Impressora.
        /// </summary>
        public SelecaoCommandParameter<ImpressoraDto> ImpressoraCommandParameter => new SelecaoCommandParameter<ImpressoraDto>("ImpressoraListaView", impressora => Impressora = impressora, true);
        public ImpressoraDto Impressora
        {
            get { return GetProperty(() => Impressora); }
            set { SetProperty(() => Impressora, value); }
        }
        public override void ProjectedAsViewModel()
        {
            Impressora = Dto.Impressora;
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            var produtoServicoEmpresaDto = dto as ProdutoServicoEmpresaDto;

            // The as-cast yields null when the argument is not a ProdutoServicoEmpresaDto, so in
            // that case, or on null, nothing is copied and the base update is skipped.
            if (produtoServicoEmpresaDto.IsNull())
                return;

            produtoServicoEmpresaDto.Impressora = Impressora;

            base.AtualizarDto(ref produtoServicoEmpresaDto);
        }

        public ICommand RemoverImpressoraCommand { get; set; }

    }
}
