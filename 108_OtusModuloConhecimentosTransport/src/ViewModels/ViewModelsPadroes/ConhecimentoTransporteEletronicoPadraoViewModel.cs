/*
 * Extends the CT-e base view model with the four parties of a standard CT-e (remetente,
 * destinatário, expedidor and recebedor) and the globalized-type choice. Expedidor and recebedor
 * use the non-validating person view model and are rebuilt with the validating one only while
 * chosen as tomador, which AlterouTipoTomador handles on each tomador change. Choosing a
 * globalized type fills one side with a DIVERSOS copy of the company and clears the other. Valido
 * and Pendencies combine the base checks with those of the parties that matter for the selected
 * tomador. AtualizarDto copies all parties back and sets the OS section to its null object.
 */
using System;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Base;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using NClone;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class ConhecimentoTransporteEletronicoPadraoViewModel : ConhecimentoTransporteEletronicoBaseViewModel
    {
        /// <summary>
        /// Subscription to TiposGlobalizado selection changes, created in ProjectedAsViewModel and
        /// released in Dispose.
        /// </summary>
        private IDisposable _disposableTiposGlobalizado;

        public ConhecimentoTransporteEletronicoPadraoViewModel(ConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
        }

        public PessoaDetalheViewModel RemetenteViewModel
        {
            get { return GetProperty(() => RemetenteViewModel); }
            set { SetProperty(() => RemetenteViewModel, value); }
        }

        public PessoaDetalheViewModel DestinatarioViewModel
        {
            get { return GetProperty(() => DestinatarioViewModel); }
            set { SetProperty(() => DestinatarioViewModel, value); }
        }

        public PessoaDetalheViewModel ExpedidorViewModel
        {
            get { return GetProperty(() => ExpedidorViewModel); }
            set { SetProperty(() => ExpedidorViewModel, value); }
        }

        public PessoaDetalheViewModel RecebedorViewModel
        {
            get { return GetProperty(() => RecebedorViewModel); }
            set { SetProperty(() => RecebedorViewModel, value); }
        }

        public Lista<KeyValuePair<string, TipoGlobalizado>> TiposGlobalizado { get; set; }

        public override void ProjectedAsViewModel()
        {
            // The base runs first, because Tomadores is used below but is not created in this
            // class.
            base.ProjectedAsViewModel();
            RemetenteViewModel = this.Criar<PessoaDetalheViewModel>(Dto.Remetente, RemetenteViewModel, TipoTomador.Remetente);
            DestinatarioViewModel = this.Criar<PessoaDetalheViewModel>(Dto.Destinatario, DestinatarioViewModel, TipoTomador.Destinatario);
            // Expedidor and recebedor start here with the non-validating view model;
            // AlterouTipoTomador swaps in the validating one when either becomes tomador.
            ExpedidorViewModel = this.Criar<PessoaSemValidacaoDetalheViewModel>(Dto.Expedidor, ExpedidorViewModel, TipoTomador.Expedidor);
            RecebedorViewModel = this.Criar<PessoaSemValidacaoDetalheViewModel>(Dto.Recebedor, RecebedorViewModel, TipoTomador.Recebedor);
            Tomadores.Posicionar(x => x.Value == Dto.TipoTomador);
            TiposGlobalizado = new Lista<KeyValuePair<string, TipoGlobalizado>>();
            TiposGlobalizado.Adicionar(HelperEnum.ObterParDeValores<TipoGlobalizado>());
            // The initial selection comes from the DTO; the subscription made after it sends each
            // selection change to AlterouTipoGlobalizado.
            TiposGlobalizado.Posicionar(x => x.Value == Dto.TipoGlobalizado);
            _disposableTiposGlobalizado = TiposGlobalizado.WhenAlterouItemSelecionado.Subscribe(tipoGlobalizado => AlterouTipoGlobalizado(tipoGlobalizado.Value));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConhecimentoTransporteEletronicoBase = dto as ConhecimentoTransporteEletronicoDto;
            if (dtoConhecimentoTransporteEletronicoBase.IsNull()) return;
            // This standard CT-e carries no OS data, so that section is replaced by its null
            // object before the parties and the globalized type are copied.
            dtoConhecimentoTransporteEletronicoBase.ConhecimentoTransporteEletronicoOutrosServicos = new ConhecimentoTransporteEletronicoOutrosServicosDtoNull();
            dtoConhecimentoTransporteEletronicoBase.Remetente = RemetenteViewModel.ObterDto();
            dtoConhecimentoTransporteEletronicoBase.Destinatario = DestinatarioViewModel.ObterDto();
            dtoConhecimentoTransporteEletronicoBase.Expedidor = ExpedidorViewModel.ObterDto();
            dtoConhecimentoTransporteEletronicoBase.Recebedor = RecebedorViewModel.ObterDto();
            dtoConhecimentoTransporteEletronicoBase.TipoGlobalizado = TiposGlobalizado.ItemSelecionado.Value;
            base.AtualizarDto(ref dtoConhecimentoTransporteEletronicoBase);
        }

        public override void AlterouTipoTomador(TipoTomador tomador)
        {
            base.AlterouTipoTomador(tomador);
            // Each role gets the validating view model only while it is the tomador, and the type
            // checks rebuild a view model only when its kind must change. For example, moving the
            // tomador from Expedidor to Recebedor rebuilds Expedidor as
            // PessoaSemValidacaoDetalheViewModel and Recebedor as PessoaDetalheViewModel.
            if (tomador == TipoTomador.Expedidor && ExpedidorViewModel is PessoaSemValidacaoDetalheViewModel)
            {
                ExpedidorViewModel = this.Criar<PessoaDetalheViewModel>(Dto.Expedidor, ExpedidorViewModel, TipoTomador.Expedidor);
            }
            if (tomador != TipoTomador.Expedidor && !(ExpedidorViewModel is PessoaSemValidacaoDetalheViewModel))
            {
                ExpedidorViewModel = this.Criar<PessoaSemValidacaoDetalheViewModel>(Dto.Expedidor, ExpedidorViewModel, TipoTomador.Expedidor);
            }
            if (tomador == TipoTomador.Recebedor && RecebedorViewModel is PessoaSemValidacaoDetalheViewModel)
            {
                RecebedorViewModel = this.Criar<PessoaDetalheViewModel>(Dto.Recebedor, RecebedorViewModel, TipoTomador.Recebedor);
            }
            if (tomador != TipoTomador.Recebedor && !(RecebedorViewModel is PessoaSemValidacaoDetalheViewModel))
            {
                RecebedorViewModel = this.Criar<PessoaSemValidacaoDetalheViewModel>(Dto.Recebedor, RecebedorViewModel, TipoTomador.Recebedor);
            }
            OnAlterouTomador();
            // Valido depends on the selected tomador and on which view models are in place, so the
            // change is raised after the swaps.
            RaisePropertyChanged(() => Valido);
        }

        private void AlterouTipoGlobalizado(TipoGlobalizado tipoGlobalizado)
        {
            // Writes the choice to Dto at once rather than waiting for AtualizarDto; values
            // without a case below only do this.
            Dto.TipoGlobalizado = tipoGlobalizado;
            switch (tipoGlobalizado)
            {
                case TipoGlobalizado.Entrada:
                    // Clone.ObjectGraph makes a deep copy, so renaming it to DIVERSOS leaves
                    // Dto.Empresa unchanged. Entrada makes this copy the destinatário and clears
                    // the remetente, and Saída below does the reverse.
                    var dtoDiversos = Clone.ObjectGraph(Dto.Empresa);
                    dtoDiversos.Nome = "DIVERSOS";
                    DestinatarioViewModel = this.Criar<PessoaDetalheViewModel>(dtoDiversos, DestinatarioViewModel, TipoTomador.Destinatario);
                    RemetenteViewModel = this.Criar<PessoaDetalheViewModel>(new PessoaDtoNull(), RemetenteViewModel, TipoTomador.Remetente);
                    break;
                case TipoGlobalizado.Saida:
                    var dtoDiversos1 = Clone.ObjectGraph(Dto.Empresa);
                    dtoDiversos1.Nome = "DIVERSOS";
                    RemetenteViewModel = this.Criar<PessoaDetalheViewModel>(dtoDiversos1, RemetenteViewModel, TipoTomador.Remetente);
                    DestinatarioViewModel = this.Criar<PessoaDetalheViewModel>(new PessoaDtoNull(), DestinatarioViewModel, TipoTomador.Destinatario);
                    break;
                case TipoGlobalizado.Interno:
                    // Interno clears only a side that still holds the DIVERSOS placeholder; the
                    // comparison is case-sensitive and needs Pessoa and Nome to be non-null.
                    if (DestinatarioViewModel.Pessoa.Nome.Equals("DIVERSOS"))
                    {
                        DestinatarioViewModel = this.Criar<PessoaDetalheViewModel>(new PessoaDtoNull(), DestinatarioViewModel, TipoTomador.Destinatario);
                    }
                    if (RemetenteViewModel.Pessoa.Nome.Equals("DIVERSOS"))
                    {
                        RemetenteViewModel = this.Criar<PessoaDetalheViewModel>(new PessoaDtoNull(), RemetenteViewModel, TipoTomador.Remetente);
                    }
                    break;
            }
        }

        public override string[] Pendencies
        {
            get
            {
                // Remetente and destinatário pendencies are added whenever those parties are
                // invalid. Expedidor, recebedor or the Tomador view model are asked for pendencies
                // only when the selected tomador is Expedidor, Recebedor or Cliente respectively.
                var lista = base.Pendencies.ToListEmptyWhenNull();
                if (!RemetenteViewModel.Valido)
                {
                    lista.AddRange(ObterPendencias(RemetenteViewModel, "Remetente"));
                }
                if (!DestinatarioViewModel.Valido)
                {
                    lista.AddRange(ObterPendencias(DestinatarioViewModel, "Destinatário"));
                }
                if (Tomadores.ItemSelecionado.Value == TipoTomador.Expedidor)
                {
                    lista.AddRange(ObterPendencias(ExpedidorViewModel, "Expedidor"));
                }
                if (Tomadores.ItemSelecionado.Value == TipoTomador.Recebedor)
                {
                    lista.AddRange(ObterPendencias(RecebedorViewModel, "Recebedor"));
                }
                if (Tomadores.ItemSelecionado.Value == TipoTomador.Cliente)
                {
                    lista.AddRange(ObterPendencias(TomadorViewModel, "Tomador"));
                }
                return lista.ToArray();
            }
        }

        public override bool Valido
        {
            get
            {
                var valido = base.Valido;
                // The null-conditional makes each tomador check false while Tomadores is null, so
                // only the base result, remetente and destinatário count then.
                if (Tomadores?.ItemSelecionado.Value == TipoTomador.Expedidor)
                {
                    valido = valido && ExpedidorViewModel.IsNotNull() && ExpedidorViewModel.Valido;
                }
                if (Tomadores?.ItemSelecionado.Value == TipoTomador.Recebedor)
                {
                    valido = valido && RecebedorViewModel.IsNotNull() && RecebedorViewModel.Valido;
                }
                if (Tomadores?.ItemSelecionado.Value == TipoTomador.Cliente)
                {
                    valido = valido && TomadorViewModel.IsNotNull() && TomadorViewModel.Valido;
                }
                // When MostrarTomador is set, an existing TomadorViewModel must also be valid,
                // whatever tomador is selected.
                if (MostrarTomador && TomadorViewModel.IsNotNull())
                {
                    valido = valido && TomadorViewModel.Valido;
                }
                // The == true comparison makes a null remetente or destinatário view model count
                // as invalid.
                return valido && RemetenteViewModel?.Valido==true && DestinatarioViewModel?.Valido==true;
            }
        }

        public override void Dispose()
        {
            // The null-conditional calls let Dispose run even if ProjectedAsViewModel never
            // created these.
            TiposGlobalizado?.Dispose();
            _disposableTiposGlobalizado?.Dispose();
            base.Dispose();
        }
    }
}
