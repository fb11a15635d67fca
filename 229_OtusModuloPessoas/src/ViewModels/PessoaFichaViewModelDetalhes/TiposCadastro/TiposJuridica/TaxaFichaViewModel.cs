/*
 * Fee editor for one RedeDto. The user picks a fee type, fills in its values and adds the
 * resulting TaxaDto items to an editable list. Save and cancel are actions supplied by the caller,
 * which reads Lista back on save. ProjectedAsViewModel must run before the commands are used,
 * because it creates TiposTaxa and Lista.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Windows.Input;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class TaxaFichaViewModel : ViewModelDtoBase<RedeDto>
    {
        public TaxaFichaViewModel(RedeDto redeDto, Action gravar, Action cancelar) : base(redeDto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            // Removal is allowed only for a non-null item and only once Lista exists.
            RemoverCommand = new DelegateCommand<TaxaDto>(dto => Lista.Remover(dto),
                dto => dto.IsNotNull() && Lista.IsNotNull());
            GravarCommand = new DelegateCommand(gravar);
            CancelarCommand = new DelegateCommand(cancelar);
        }

        private void Adicionar()
        {
            try
            {
                // One fee type can yield several TaxaDto items, and all of them are appended; the
                // type's inputs are then reset for the next entry.
                var taxasDto = TiposTaxa.ItemSelecionado.ObterDto();
                Lista.Adicionar(taxasDto);
                TiposTaxa.ItemSelecionado.Limpar();
                // Flipping the flag instead of setting it to true ensures a change notification on
                // every add, so the view can refocus the type selector each time.
                FocoTiposTaxa = !FocoTiposTaxa;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of propagating out of the command.
                HelperException.ShowLastException(ex);
            }
        }

        private bool PodeAdicionar()
        {
            return TiposTaxa.ItemSelecionado.Valido;
        }

        #region Propriedades

        public Lista<TipoTaxa> TiposTaxa { get; set; }
        public Lista<TaxaDto> Lista { get; set; }

        public bool FocoTiposTaxa
        {
            get { return GetProperty(() => FocoTiposTaxa); }
            set { SetProperty(() => FocoTiposTaxa, value); }
        }

        #endregion

        #region Commands

        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand CancelarCommand { get; set; }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // The four fee types are rebuilt on each projection, and the first one added is
            // selected.
            TiposTaxa = new Lista<TipoTaxa>();
            TiposTaxa.Adicionar(new Debito());
            TiposTaxa.Adicionar(new DebitoParcelado());
            TiposTaxa.Adicionar(new CreditoAVista());
            TiposTaxa.Adicionar(new Credito());
            TiposTaxa.PosicionarNoPrimeiro();
            
            Lista = new Lista<TaxaDto>();
            // Starts from the network's current fees; edits stay in this list until the caller
            // copies it back.
            Lista.Adicionar(Dto.Taxas);
            Lista.PosicionarNoPrimeiro();
        }
    }
}
