/*
 * Builds the tabbed editing form for an electronic manifest DTO, giving each tab its own view
 * model over the same Dto. The tab for the predominant product is shown only when the issuer type
 * and carrier type allow it. It is removed and re-added whenever either selection changes. When
 * automatic weight and price calculation is enabled, changes to the unloading list recompute the
 * manifest's total gross weight and cargo value from the fiscal documents of each unloading entry.
 * Dispose ends the subscriptions and detaches those handlers before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposEmitenteMDFe;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ManifestoEletronicoDocumentoFiscalFormulario : FormularioEntity<ManifestoEletronicoDocumentoFiscalDto>
    {
        /// <summary>
        /// These hold the selection subscriptions so Dispose can end them. Dispose also sets them
        /// to null.
        /// </summary>
        private IDisposable _disposableTiposEmitente;
        private IDisposable _disposableTiposTransportador;
        /// <summary>
        /// The manifest and unloading view models are kept as fields because the unloading-list
        /// handlers write the recomputed totals into the manifest view model.
        /// </summary>
        private readonly ManifestoEletronicoDocumentoFiscalViewModel _mdfeViewModel;
        private readonly DescarregamentoViewModel _descarregamentoViewModel;

        public ManifestoEletronicoDocumentoFiscalFormulario(ManifestoEletronicoDocumentoFiscalDto dto) : base(dto)
        {
            {
                _mdfeViewModel = new ManifestoEletronicoDocumentoFiscalViewModel(Dto);
                _descarregamentoViewModel =
                    new DescarregamentoViewModel(Dto.MunicipiosDescarregamento.ToListEmptyWhenNull());
                var veiculoViewModel = new VeiculoViewModel(Dto);
                var reboqueViewModel = new ReboqueViewModel(Dto);
                // When the vehicle view model raises a vehicle-set inclusion with its trailers,
                // those trailers are passed to the trailer view model together with the vehicle's
                // owner. This links the two tabs without either one holding the other.
                veiculoViewModel.IncluirConjuntoEvent +=
                    (sender, reboques) =>
                        reboqueViewModel.AdicionarReboquesDoConjunto(reboques, veiculoViewModel.ProprietarioVeiculo);

                // ModalViewModel receives ObterDtoAtualizado as a callback, so it can build a DTO
                // from the current form state on demand instead of reading only the Dto passed in
                // at construction.
                AdicionarProjetarAbas(new IAbaViewModelBase[]
                {
                    new ManifestoEletronicoDocumentoFiscalAbaViewModel(_mdfeViewModel),
                    new CarregamentoAbaViewModel(new CarregamentoViewModel(Dto)),
                    new DescarregamentoAbaViewModel(_descarregamentoViewModel),
                    new PercursoAbaViewModel(new PercursoViewModel(Dto)),
                    new ModalAbaViewModel(new ModalViewModel(Dto, ObterDtoAtualizado)),
                    new VeiculoAbaViewModel(veiculoViewModel),
                    new ReboqueAbaViewModel(reboqueViewModel), 
                    new SeguroAbaViewModel(new SeguroViewModel(Dto)),
                    new OutrasInformacoeAbaViewModel(new OutrasInformacoesViewModel(Dto))
                });
            }

            // Sets the initial state. The product tab is added if the issuer is a transport
            // service provider, or if a carrier type other than NaoPreenchido is stored. The
            // selection handlers below keep the same rule.
            if (Dto.TipoEmitente == (int) TipoEmitenteMDFeEnum.PrestadorServicoTransporte || Dto.TipoTransportador != (int) TransportadorCargaPropriaEnum.NaoPreenchido)
            {
                AdicionarProjetarAbas(new IAbaViewModelBase[]
                {
                    new ProdutoPredominanteAbaViewModel(new ProdutoPredominanteViewModel(Dto))
                });
            }

            _disposableTiposEmitente = _mdfeViewModel.TiposEmitente.WhenAlterouItemSelecionado.Subscribe(AlterouTipoEmitente);

            _disposableTiposTransportador = _mdfeViewModel.TiposTransportador.WhenAlterouItemSelecionado.Subscribe(
                x =>
                {
                    // Carrier type changes only matter for an own-cargo carrier issuer. The
                    // existing product tab is removed first so at most one copy remains, then
                    // added back only if the new key is not NaoPreenchido. For a service provider
                    // issuer, the tab is left as it is.
                    if (_mdfeViewModel.TiposEmitente.ItemSelecionado is TransportadorCargaPropria)
                    {
                        RemoverAba(Abas.FirstOrDefault(aba => aba is ProdutoPredominanteAbaViewModel));

                        if (x.Key != (int)TransportadorCargaPropriaEnum.NaoPreenchido)
                        {
                            AdicionarProjetarAbas(new IAbaViewModelBase[]
                            {
                                new ProdutoPredominanteAbaViewModel(new ProdutoPredominanteViewModel(Dto))
                            });
                        }
                    }
                });

            // These handlers are detached in Dispose.
            _descarregamentoViewModel.ListaDetalheViewModel.AlterouEvent +=
                ListaDetalheViewModelOnAlterouEvent;
            _descarregamentoViewModel.ListaDetalheViewModel.RemoveuEvent +=
                ListaDetalheViewModelOnRemoveuEvent;
        }

        /// <summary>
        /// On removal, the totals come from all items still in the list, not from the removed
        /// entry. For example, remaining entries with document weights 10 and 5, and 3, give a
        /// TotalPesoBruto of 18.
        /// </summary>
        private void ListaDetalheViewModelOnRemoveuEvent(object sender,
            DescarregamentoFichaViewModel descarregamentoFichaViewModel)
        {
            if (!DadosSistema.CalcularPesoPrecoAutomaticoMdfe)
                return;

            _mdfeViewModel.TotalPesoBruto = _descarregamentoViewModel.ListaDetalheViewModel.Itens.Sum(
                c => c.DocumentosFiscais.Itens.Sum(x => x.PesoBruto));

            _mdfeViewModel.ValorCarga = _descarregamentoViewModel.ListaDetalheViewModel.Itens.Sum(
                c => c.DocumentosFiscais.Itens.Sum(x => x.PrecoTotal));
        }

        /// <summary>
        /// On change, the totals are summed over the entries passed with the event, adding the
        /// weight and total price of each fiscal document in each entry.
        /// </summary>
        private void ListaDetalheViewModelOnAlterouEvent(object sender,
            IEnumerable<DescarregamentoFichaViewModel> descarregamentoFichaViewModels)
        {
            if (!DadosSistema.CalcularPesoPrecoAutomaticoMdfe)
                return;
            
            _mdfeViewModel.TotalPesoBruto = descarregamentoFichaViewModels.Sum(
                c => c.DocumentosFiscais.Itens.Sum(x => x.PesoBruto));

            _mdfeViewModel.ValorCarga = descarregamentoFichaViewModels.Sum(
                c => c.DocumentosFiscais.Itens.Sum(x => x.PrecoTotal));
        }

        private void AlterouTipoEmitente(TipoEmitenteMDFe itemSelecionado)
        {
            // The tab is always removed first, so switching issuer types never leaves a duplicate.
            // A service provider issuer always gets the tab back. Any other issuer gets it only
            // when a carrier type is filled in.
            RemoverAba(Abas.FirstOrDefault(aba => aba is ProdutoPredominanteAbaViewModel));

            if (itemSelecionado is PrestadorServicoTransporte)
            {
                AdicionarProjetarAbas(new IAbaViewModelBase[]
                {
                    new ProdutoPredominanteAbaViewModel(new ProdutoPredominanteViewModel(Dto))
                });
                return;
            }


            if (_mdfeViewModel.TiposTransportador.ItemSelecionado.Key != (int) TransportadorCargaPropriaEnum.NaoPreenchido)
            {
                AdicionarProjetarAbas(new IAbaViewModelBase[]
                {
                    new ProdutoPredominanteAbaViewModel(new ProdutoPredominanteViewModel(Dto))
                });
            }
        }

        public ManifestoEletronicoDocumentoFiscalDto ObterDtoAtualizado()
        {
            // Returns a snapshot of the form's current values, built by the base ToDto.
            return ToDto<ManifestoEletronicoDocumentoFiscalDto>();
        }

        public override void Dispose()
        {
            // Subscriptions and event handlers are released before base.Dispose, so no selection
            // or list change reaches this form's handlers after its base cleanup.
            _disposableTiposEmitente.Dispose();
            _disposableTiposEmitente = null;

            _disposableTiposTransportador.Dispose();
            _disposableTiposTransportador = null;

            _descarregamentoViewModel.ListaDetalheViewModel.AlterouEvent -=
                ListaDetalheViewModelOnAlterouEvent;
            _descarregamentoViewModel.ListaDetalheViewModel.RemoveuEvent -=
                ListaDetalheViewModelOnRemoveuEvent;

            base.Dispose();
        }
    }
}
