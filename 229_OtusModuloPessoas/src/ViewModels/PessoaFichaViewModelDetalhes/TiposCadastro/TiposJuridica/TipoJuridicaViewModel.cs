/*
 * Combines the legal-entity sections of a person (Emitente, Convenio, AdministradoraCartao,
 * Seguradora) into one view model, each a child over the matching part of Dto.Juridica.
 * Projection, DTO updates and disposal are passed to each child in turn. Validity and pending
 * items draw on every child except Emitente. All selection events go to OnSelecionouEvent, and
 * AdministradoraCartao reports its open fee editor back here so the view can show it. TipoTaxa,
 * also defined here, is the abstract base for the fee kinds offered by the fee editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.Mvvm.POCO;
using MelriRa.Application.Main.Dto.Cadastros.Enderecos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Restricoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using TipoTaxaEnum = MelriRa.Infrastructure.Crosscutting.Enum.TipoTaxa;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    public class TipoJuridicaViewModel : TipoCadastroViewModel
    {
        public TipoJuridicaViewModel(PessoaDto dto, Action<string, decimal, string> aplicarPercentualSimplesNacional)
            : base(dto)
        {
            // Emitente receives the Simples Nacional callback as given; AdministradoraCartao also
            // receives the issuer flag, read once at construction.
            Emitente = new EmitenteViewModel(Dto.Juridica.Emitente, aplicarPercentualSimplesNacional);
            Convenio = new ConvenioViewModel(Dto.Juridica.Convenio);
            AdministradoraCartao = new AdministradoraCartaoViewModel(Dto.Juridica.AdministradoraCartao,
                taxaFichaViewModel =>
                {
                    MostrarTaxasFichaViewModel = taxaFichaViewModel.IsNotNull();
                    TaxaFichaViewModel = taxaFichaViewModel;
                }, Dto.Juridica.Emitente.IsEmitente);
            Seguradora = new SeguradoraViewModel(Dto.Juridica.Seguradora);

            // Only Convenio and Seguradora changes re-raise Valido from here.
            Convenio.PropertyChanged += OnPropertyChanged;
            Seguradora.PropertyChanged += OnPropertyChanged;

            Emitente.SelecionouEvent += OnSelecionouEvent;
            Convenio.SelecionouEvent += OnSelecionouEvent;
            AdministradoraCartao.SelecionouEvent += OnSelecionouEvent;
            Seguradora.SelecionouEvent += OnSelecionouEvent;
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Valido is computed from the children, so it is re-announced whenever a subscribed
            // child changes.
            RaisePropertyChanged(() => Valido);
        }
        public EmitenteViewModel Emitente
        {
            get { return GetProperty(() => Emitente); }
            set { SetProperty(() => Emitente, value); }
        }
        public ConvenioViewModel Convenio
        {
            get { return GetProperty(() => Convenio); }
            set { SetProperty(() => Convenio, value); }
        }
        public AdministradoraCartaoViewModel AdministradoraCartao
        {
            get { return GetProperty(() => AdministradoraCartao); }
            set { SetProperty(() => AdministradoraCartao, value); }
        }
        public SeguradoraViewModel Seguradora
        {
            get { return GetProperty(() => Seguradora); }
            set { SetProperty(() => Seguradora, value); }
        }

        protected override bool VerificarEnderecoPrincipal()
        {
            // A main address is also required when the card administrator or issuer section is
            // selected.
            return base.VerificarEnderecoPrincipal() || AdministradoraCartao.Selecionado || Emitente.Selecionado;
        }

        public override void ProjectedAsViewModel()
        {
            // The base projection runs first, then each child fills its own properties.
            base.ProjectedAsViewModel();

            Emitente.ProjectedAsViewModel();
            Convenio.ProjectedAsViewModel();
            AdministradoraCartao.ProjectedAsViewModel();
            Seguradora.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoa = dto as PessoaDto;

            if (pessoa.IsNull()) return;

            // Each child writes its part into the same PessoaDto before the base class updates it.
            Emitente.AtualizarDto(ref pessoa);
            Convenio.AtualizarDto(ref pessoa);
            AdministradoraCartao.AtualizarDto(ref pessoa);
            Seguradora.AtualizarDto(ref pessoa);

            base.AtualizarDto(ref pessoa);

        }

        public override string[] Pendencies
        {
            get
            {
                // Only selected sections contribute pending items, and Emitente is never
                // consulted.
                var pendencias = new List<string>();
                if (Convenio.Selecionado) pendencias.AddRange(Convenio.Pendencies);
                if (AdministradoraCartao.Selecionado) pendencias.AddRange(AdministradoraCartao.Pendencies);
                if (Seguradora.Selecionado) pendencias.AddRange(Seguradora.Pendencies);
                return pendencias.ToArray();
            }
        }

        public override void Dispose()
        {
            // Handlers are detached before the children are disposed, and the base is disposed
            // last.
            Convenio.PropertyChanged -= OnPropertyChanged;
            AdministradoraCartao.PropertyChanged -= OnPropertyChanged;
            Seguradora.PropertyChanged -= OnPropertyChanged;

            Emitente.SelecionouEvent -= OnSelecionouEvent;
            Convenio.SelecionouEvent -= OnSelecionouEvent;
            AdministradoraCartao.SelecionouEvent -= OnSelecionouEvent;
            Seguradora.SelecionouEvent -= OnSelecionouEvent;

            Emitente.Dispose();
            Convenio.Dispose();
            AdministradoraCartao.Dispose();
            Seguradora.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Emitente does not take part in the validity check.
        /// </summary>
        public override bool Valido => base.Valido && Convenio.Valido && AdministradoraCartao.Valido && Seguradora.Valido;
    }

    /// <summary>
    /// Base for fee kinds: it holds a percentage, the days until payment and a sub-type list, and
    /// subclasses supply the description, validity and conversion to TaxaDto.
    /// </summary>
    public abstract class TipoTaxa : BindableBase
    {
        protected TipoTaxa()
        {
            // The sub-type list is filled from HelperEnum.ObterParDeValores for the TipoTaxa enum,
            // with Debito selected.
            TiposTaxa = new Lista<KeyValuePair<string, TipoTaxaEnum>>();
            TiposTaxa.Adicionar(
                HelperEnum.ObterParDeValores<TipoTaxaEnum>());
            TiposTaxa.Posicionar(x => x.Value == TipoTaxaEnum.Debito);
        }

        public abstract string Descricao { get; }
        public abstract bool Valido { get; }
        public Lista<KeyValuePair<string, TipoTaxaEnum>> TiposTaxa { get; set; }

        public decimal PercentualTaxa
        {
            get { return GetProperty(() => PercentualTaxa); }
            set { SetProperty(() => PercentualTaxa, value); }
        }

        public int DiasRecebimento
        {
            get { return GetProperty(() => DiasRecebimento); }
            set { SetProperty(() => DiasRecebimento, value); }
        }

        public virtual void Limpar()
        {
            // Restores the constructor's state so the next fee starts blank; TaxaFichaViewModel
            // calls this after each add.
            PercentualTaxa = decimal.Zero;
            DiasRecebimento = 0;
            TiposTaxa.Posicionar(x => x.Value == TipoTaxaEnum.Debito);
        }

        /// <summary>
        /// Returns a sequence because one fee kind can produce several TaxaDto entries.
        /// </summary>
        public abstract IEnumerable<TaxaDto> ObterDto();
    }
}
