/*
 * Edits the insurance entries of a manifest DTO. ProjectedAsViewModel offers two insurance-type
 * editors, EmitenteMDFe and Contratante, and loads the existing SeguroDto items, and it must run
 * before the commands or Dispose, which use those lists. Adicionar asks the selected editor for a
 * SeguroDto, adds it, and clears the editor for the next entry. The list's change event keeps
 * TemSeguros current. AtualizarDto writes the list back to the manifest.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class SeguroViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        public SeguroViewModel(ManifestoEletronicoDocumentoFiscalDto dto) : base(dto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

        private void Adicionar()
        {
            // ObterDto is called before Limpar, so the added entry holds the values as entered and
            // not the cleared state.
            Seguros.Adicionar(Tipo.ItemSelecionado.ObterDto());
            Tipo.ItemSelecionado.Limpar();
        }

        private bool PodeAdicionar()
        {
            // Adding needs a selected type whose own Valido is true.
            return Tipo.PossuiItemSelecionado && Tipo.ItemSelecionado.Valido;
        }

        private void Remover(object args)
        {
            Seguros.Remover(args as SeguroDto);
        }

        private bool PodeRemover(object args)
        {
            // Only a SeguroDto parameter enables removal, so the cast in Remover does not yield
            // null when the command honours CanExecute.
            return args is SeguroDto;
        }

        public Lista<TipoSeguro> Tipo { get; set; }
        public Lista<SeguroDto> Seguros { get; set; }
        public bool TemSeguros
        {
            get { return GetProperty(() => TemSeguros); }
            set { SetProperty(() => TemSeguros, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Tipo = new Lista<TipoSeguro>();
            Tipo.Adicionar(new EmitenteMDFe());
            Tipo.Adicionar(new Contratante());
            Tipo.PosicionarNoPrimeiro();

            Seguros = new Lista<SeguroDto>();
            Seguros.Adicionar(Dto.Seguros);
            Seguros.PosicionarNoPrimeiro();
            // The handler is detached in Dispose.
            Seguros.AlterouEvent += SegurosOnAlterouEvent;

            TemSeguros = Seguros.Numero > 0;
        }

        private void SegurosOnAlterouEvent(object sender, IEnumerable<SeguroDto> seguroDtos)
        {
            TemSeguros = seguroDtos.Any();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var mdfeDto = dto as ManifestoEletronicoDocumentoFiscalDto;

            if (mdfeDto.IsNull())
            {
                return;
            }

            // Returns without changes when dto is not a manifest DTO. Otherwise it assigns the
            // current items before the base update runs.
            mdfeDto.Seguros = Seguros.Itens;
            base.AtualizarDto(ref mdfeDto);
        }

        public override void Dispose()
        {
            Tipo.Dispose();
            Seguros.AlterouEvent -= SegurosOnAlterouEvent;
            Seguros.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// This screen always reports itself valid. Each entry is checked before it is added
        /// instead.
        /// </summary>
        public override bool Valido => true;

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }
    }
}
