/*
 * Backs the general-information part of an electronic invoice movement: it fills the selection
 * lists (DANFE orientations, buyer presence, operation indicator, intermediary indicator,
 * government bodies and government operation types) and positions each one on the value held in
 * the MovimentacaoDto. ProjectedAsViewModel must run first, because it creates those lists and the
 * child view models (authorized download documents, referenced fiscal documents and the optional
 * transaction intermediary). Some selections and setters write into Dto as soon as they change.
 * AtualizarDto copies the rest back, delegates to the children and then to the base class. Dispose
 * releases the intermediary subscription and the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Events;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class InformacoesGeraisNotaFiscalEletronicaViewModel : MovimentacoesReferenciadaViewModel
    {
        #region Fields

        /// <summary>
        /// Optional callback taken from the constructor. It is only passed on to
        /// DocumentoFiscalReferenciadoComboBoxViewModel when ProjectedAsViewModel builds it, so it
        /// may be null.
        /// </summary>
        private readonly Action<Action<bool, PessoaDto>> _referenciarDocumentoFiscalProdutorRural;
        /// <summary>
        /// Optional validation callback, also null by default, forwarded unchanged to
        /// DocumentoFiscalReferenciadoComboBoxViewModel.
        /// </summary>
        private readonly Action<bool> _validar;

        /// <summary>
        /// Subscription to changes of the selected intermediary indicator, created in
        /// ProjectedAsViewModel and disposed and cleared in Dispose.
        /// </summary>
        private IDisposable _disposable;

        #endregion

        #region Properties

        /// <summary>
        /// These three enum-backed lists are created when the object is built, unlike the
        /// GetProperty-backed lists, which only exist after ProjectedAsViewModel.
        /// </summary>
        public Lista<KeyValuePair<string, IndicadorIntermediador>> IndicadoresIntermediadorTransacao { get; protected set; } = new Lista<KeyValuePair<string, IndicadorIntermediador>>();

        public Lista<KeyValuePair<string, OrgaoGovernamental>> OrgaosGovernamentais { get; protected set; } = new Lista<KeyValuePair<string, OrgaoGovernamental>>();

        public Lista<KeyValuePair<string, TipoOperacaoEnteGovernamental>> TiposOperacaoEnteGovernamental { get; protected set; } = new Lista<KeyValuePair<string, TipoOperacaoEnteGovernamental>>();

        #endregion

        #region Constructors

        /// <summary>
        /// The base class receives the dto and both referencing callbacks. The command's
        /// can-execute predicate is PodeRemoverIndicadorLocalOperacao.
        /// </summary>
        public InformacoesGeraisNotaFiscalEletronicaViewModel(MovimentacaoDto dto, Action<IEnumerable<MovimentacaoBaseDto>> referenciarMovimentacoes, Action<IEnumerable<MovimentacaoBaseDto>> validarMovimentacoesSelecionadasParaReferenciar, Action<Action<bool, PessoaDto>> referenciarDocumentoFiscalProdutorRural = null, Action<bool> validar = null)
            : base(dto, referenciarMovimentacoes, validarMovimentacoesSelecionadasParaReferenciar)
        {
            _referenciarDocumentoFiscalProdutorRural = referenciarDocumentoFiscalProdutorRural;

            _validar = validar;

            RemoverIndicadorLocalOperacaoCommand = new DelegateCommand(RemoverIndicadorLocalOperacao, PodeRemoverIndicadorLocalOperacao);
        }

        #endregion

        #region Overrides

        public override string Subtitulo { get { return "Dados NFe e referências"; } }

        #endregion

        #region ViewModel

        #region InformacoesGeraisNotaFiscalEletronicaViewModel

        #region Properties

        public Lista<CodigoDescricaoDto> OrientacoesDanfe
        {
            get { return GetProperty(() => OrientacoesDanfe); }
            set { SetProperty(() => OrientacoesDanfe, value); }
        }

        public Lista<CodigoDescricaoDto> IndicadoresPresencaComprador
        {
            get { return GetProperty(() => IndicadoresPresencaComprador); }
            set { SetProperty(() => IndicadoresPresencaComprador, value); }
        }

        public Lista<CodigoDescricaoDto> IndicadoresOperacao
        {
            get { return GetProperty(() => IndicadoresOperacao); }
            set { SetProperty(() => IndicadoresOperacao, value); }
        }

        public string IeSubstitutoTributario
        {
            get { return GetProperty(() => IeSubstitutoTributario); }
            set { SetProperty(() => IeSubstitutoTributario, value); }
        }

        public DocumentosAutorizadosDownloadNfeViewModel DocumentosAutorizadosDownloadNfeViewModel
        {
            get { return GetProperty(() => DocumentosAutorizadosDownloadNfeViewModel); }
            set { SetProperty(() => DocumentosAutorizadosDownloadNfeViewModel, value); }
        }

        public DocumentoFiscalReferenciadoComboBoxViewModel DocumentoFiscalReferenciadoComboBoxViewModel
        {
            get { return GetProperty(() => DocumentoFiscalReferenciadoComboBoxViewModel); }
            set { SetProperty(() => DocumentoFiscalReferenciadoComboBoxViewModel, value); }
        }

        /// <summary>
        /// Rebuilds the referenced-document combo from the dto after the base update by clearing it
        /// and adding dto.DocumentosFiscaisReferenciados. The combo view model is only assigned in
        /// ProjectedAsViewModel, so this needs projection to have run.
        /// </summary>
        public override void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            base.SetarInformacoesMovimentacoesReferenciada(dto);

            DocumentoFiscalReferenciadoComboBoxViewModel.DocumentosFiscaisReferenciados.Limpar();

            DocumentoFiscalReferenciadoComboBoxViewModel.DocumentosFiscaisReferenciados.Adicionar(dto.DocumentosFiscaisReferenciados);
        }

        /// <summary>
        /// Holds a value only while the intermediary indicator is OperacaoIntermediador; the
        /// selection handler sets it back to null otherwise.
        /// </summary>
        [ValidIfNotNull]
        public IntermediadorTransacaoViewModel IntermediadorTransacao
        {
            get { return GetProperty(() => IntermediadorTransacao); }
            set { SetProperty(() => IntermediadorTransacao, value); }
        }

        /// <summary>
        /// The setter's callback writes the flag straight into Dto. Turning it off resets
        /// PercentualReducaoAliquota to 0, whose own setter then publishes the government-sale
        /// event.
        /// </summary>
        public bool VendaOrgaoGovernamental
        {
            get { return GetProperty(() => VendaOrgaoGovernamental); }
            set { SetProperty(() => VendaOrgaoGovernamental, value, () =>
            {
                Dto.VendaOrgaoGovernamental = value;

                if (!value)
                {
                    PercentualReducaoAliquota = 0;
                }
            }); }
        }

        /// <summary>
        /// When the value changes, it is stored in Dto and AlterouVendaGovernamentalEvent is
        /// published with the Dto's flag and percentage. The flag setter updates Dto before zeroing
        /// this value, so the event carries the new flag.
        /// </summary>
        public decimal PercentualReducaoAliquota
        {
            get { return GetProperty(() => PercentualReducaoAliquota); }
            set { SetProperty(() => PercentualReducaoAliquota, value, () =>
            {
                Dto.PercentualReducaoAliquota = value;

                DadosSistema.GetEventPublisher()
                    .Publish(new AlterouVendaGovernamentalEvent(Dto.VendaOrgaoGovernamental, Dto.PercentualReducaoAliquota));
            }); }
        }

        public string ChaveAcessoDocumentoAnteriorGovernamental
        {
            get { return GetProperty(() => ChaveAcessoDocumentoAnteriorGovernamental); }
            set { SetProperty(() => ChaveAcessoDocumentoAnteriorGovernamental, value, () =>
            {
                Dto.ChaveAcessoDocumentoAnteriorGovernamental = value;
            }); }
        }

        /// <summary>
        /// A new parameter is built on every read. It opens "MovimentacaoSaidaListaView", accepts
        /// only movements of type NotaFiscal whose Situacao code is 2, and shows the given message
        /// otherwise. An accepted entry's ChaveAcesso goes through the property setter and so
        /// reaches Dto.
        /// </summary>
        public ISelecaoCommandParameter NFeOrgaoGovernamentalCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<MovimentacaoBaseDto>(
                    "MovimentacaoSaidaListaView",
                    nfe => { ChaveAcessoDocumentoAnteriorGovernamental = nfe.ChaveAcesso; },
                    new ValidateParameter<MovimentacaoBaseDto>(
                        x => x.Tipo == TipoMovimentacao.NotaFiscal && x.Situacao.Codigo.Equals(2),
                        "Informe uma NF-e concluída!",
                        HorizontalAlignment.Center));
            }
        }

        /// <summary>
        /// IndicadorLocalOperacaoToText is computed from this value, so its change notification is
        /// raised here.
        /// </summary>
        public IndicadorLocalOperacaoDto IndicadorLocalOperacao
        {
            get { return GetProperty(() => IndicadorLocalOperacao); }
            set
            {
                SetProperty(() => IndicadorLocalOperacao, value, () =>
                {
                    RaisePropertyChanged(() => IndicadorLocalOperacaoToText);
                });
            }
        }

        public string IndicadorLocalOperacaoToText
        {
            // Both null and the IndicadorLocalOperacaoDtoNull object display as an empty string.
            get { return IndicadorLocalOperacao != null && !IndicadorLocalOperacao.IsExactlyObject<IndicadorLocalOperacaoDtoNull>() ? IndicadorLocalOperacao.ToText : string.Empty; }
        }

        /// <summary>
        /// Tests the current value against exactly IndicadorLocalOperacaoDto, so the command
        /// depends on the runtime type and not just on the value being non-null.
        /// </summary>
        public bool PodeRemoverIndicadorLocalOperacao()
        {
            return IndicadorLocalOperacao.IsExactlyObject<IndicadorLocalOperacaoDto>();
        }

        /// <summary>
        /// Clearing assigns the IndicadorLocalOperacaoDtoNull object instead of null. The setter
        /// then refreshes the text, and AtualizarDto later copies this object into the dto.
        /// </summary>
        public void RemoverIndicadorLocalOperacao()
        {
            IndicadorLocalOperacao = new IndicadorLocalOperacaoDtoNull();
        }

        /// <summary>
        /// The selection screen's chosen item is assigned through the IndicadorLocalOperacao
        /// setter, so the displayed text follows it.
        /// </summary>
        public virtual SelecaoCommandParameter<IndicadorLocalOperacaoDto> IndicadorLocalOperacaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IndicadorLocalOperacaoDto>(
                    "IndicadorLocalOperacaoListaView",
                    dto => { IndicadorLocalOperacao = dto; },
                    true);
            }
        }

        #endregion

        #endregion

        #region Methods

        #region IViewModelNavigationConductor

        public override void ProjectedAsViewModel()
        {
            // The presence list is built first. AtualizarIndicadorPresencaComprador returns early
            // while that list is null.
            PreencherPresencaComprador();

            // Only orientations that implement IOrientacaoDanfeNFe are offered. The first entry is
            // selected before matching on the Dto's code.
            var orientacoesDanfe = AuxiliaresProjection.CodigoDescricaoProjection.ProjectedAsCollectionDto(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe.OrientacoesDanfe.Dados.Where(x => x is IOrientacaoDanfeNFe));

            OrientacoesDanfe = new Lista<CodigoDescricaoDto>();
            OrientacoesDanfe.Adicionar(orientacoesDanfe);
            OrientacoesDanfe.PosicionarNoPrimeiro();
            OrientacoesDanfe.Posicionar(x => x.Codigo == Dto.OrientacaoDanfe.Codigo);

            var indicadoresOperacao = AuxiliaresProjection.CodigoDescricaoProjection.ProjectedAsCollectionDto(IndicadoresOperacaoConsumidorFinal.Dados);

            IndicadoresOperacao = new Lista<CodigoDescricaoDto>();
            IndicadoresOperacao.Adicionar(indicadoresOperacao);
            IndicadoresOperacao.Posicionar(x => x.Codigo == Dto.IndicadorOperacao.Codigo);

            // This subscription is made before AtualizarIndicadorOperacao runs, so the indicator
            // it recalculates is also written into Dto.
            IndicadoresOperacao.WhenAlterouItemSelecionado.Subscribe(x => Dto.IndicadorOperacao = x);

            // Only a movement that is not transient has its operation indicator recalculated from
            // the person. A new one keeps the Dto's code.
            if (!Dto.IsTransient())
            {
                AtualizarIndicadorOperacao();
            }

            DocumentosAutorizadosDownloadNfeViewModel = new DocumentosAutorizadosDownloadNfeViewModel(Dto);
            DocumentosAutorizadosDownloadNfeViewModel.ProjectedAsViewModel();

            IeSubstitutoTributario = Dto.IeSubstitutoTributario;

            // Receives the two optional callbacks kept from the constructor. This is the instance
            // used by SetarInformacoesMovimentacoesReferenciada,
            // RemoverChavesReferenciadasDoCabecalho and AtualizarDto.
            DocumentoFiscalReferenciadoComboBoxViewModel = new DocumentoFiscalReferenciadoComboBoxViewModel(Dto, _referenciarDocumentoFiscalProdutorRural, _validar);

            IndicadoresIntermediadorTransacao.Adicionar(HelperEnum.ObterParDeValores<IndicadorIntermediador>());
            IndicadoresIntermediadorTransacao.PosicionarNoPrimeiro();

            // The handler is subscribed after the list is positioned on its first entry. The
            // Posicionar below then happens with the handler attached, so an existing intermediary
            // in Dto produces the IntermediadorTransacao child view model.
            _disposable = IndicadoresIntermediadorTransacao.WhenAlterouItemSelecionado.Subscribe(IndicadoresIntermediadorTransacaoWhenAlterouItemSelecionado);

            if (Dto.IntermediadorTransacao.IsNot<IntermediadorTransacaoDtoNull>())
            {
                IndicadoresIntermediadorTransacao.Posicionar(x => x.Value == IndicadorIntermediador.OperacaoIntermediador);
            }

            // These assignments go through the setters, so the values are written back into Dto. A
            // non-zero percentage also publishes AlterouVendaGovernamentalEvent during loading.
            VendaOrgaoGovernamental = Dto.VendaOrgaoGovernamental;

            OrgaosGovernamentais.Adicionar(HelperEnum.ObterParDeValores<OrgaoGovernamental>());
            OrgaosGovernamentais.PosicionarNoPrimeiro();
            OrgaosGovernamentais.Posicionar(x => x.Value == Dto.OrgaoGovernamental);

            PercentualReducaoAliquota = Dto.PercentualReducaoAliquota;

            TiposOperacaoEnteGovernamental.Adicionar(HelperEnum.ObterParDeValores<TipoOperacaoEnteGovernamental>());
            TiposOperacaoEnteGovernamental.PosicionarNoPrimeiro();
            TiposOperacaoEnteGovernamental.Posicionar(x => x.Value == Dto.TipoOperacaoEnteGovernamental);

            ChaveAcessoDocumentoAnteriorGovernamental = Dto.ChaveAcessoDocumentoAnteriorGovernamental;

            IndicadorLocalOperacao = Dto.IndicadorLocalOperacao;

            // Base projection runs last, after every list and child view model of this class
            // exists.
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Only OperacaoIntermediador creates the child view model. Any other choice detaches the
        /// PropertyChanged handler before dropping the child, and the nulled child is also skipped
        /// by AtualizarDto.
        /// </summary>
        private void IndicadoresIntermediadorTransacaoWhenAlterouItemSelecionado(KeyValuePair<string, IndicadorIntermediador> itemSelecionado)
        {
            if (itemSelecionado.Value == IndicadorIntermediador.OperacaoIntermediador)
            {
                CriarIntermediadorTransacaoViewModel();
            }
            else
            {
                if (IntermediadorTransacao.IsNotNull())
                {
                    IntermediadorTransacao.PropertyChanged -= IntermediadorTransacaoOnPropertyChanged;
                }

                IntermediadorTransacao = null;
            }

            // Valid and Pendencies are re-raised because adding or removing the child changes what
            // is validated.
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }

        private void TiposOperacaoEnteGovernamentalWhenAlterouItemSelecionado(KeyValuePair<string, TipoOperacaoEnteGovernamental> itemSelecionado)
        {
            SetarValidarMovimentaçõesReferenciadas(itemSelecionado.Value == TipoOperacaoEnteGovernamental.RemessaTribute && !Dto.DocumentosFiscaisReferenciados.Any());
        }

        /// <summary>
        /// Removes every referenced document from the combo. It returns false only when there was
        /// nothing to remove.
        /// </summary>
        protected override bool RemoverChavesReferenciadasDoCabecalho()
        {
            var referenciadas = DocumentoFiscalReferenciadoComboBoxViewModel.DocumentosFiscaisReferenciados.Itens.ToListEmptyWhenNull();

            if (!referenciadas.Any())
            {
                return false;
            }

            foreach (var doc in referenciadas)
            {
                DocumentoFiscalReferenciadoComboBoxViewModel.DocumentosFiscaisReferenciados.Remover(doc);
            }

            return true;
        }

        public override void RevalidarMovimentacoesReferenciadas()
        {
            // Null-conditional because the combo view model does not exist before
            // ProjectedAsViewModel.
            DocumentoFiscalReferenciadoComboBoxViewModel?.RevalidarObrigatoriedade();

            base.RevalidarMovimentacoesReferenciadas();
        }

        /// <summary>
        /// A fresh child is built from Dto.IntermediadorTransacao each time the indicator is
        /// chosen, then projected, then hooked up. Its property changes re-raise this view model's
        /// Valid and Pendencies.
        /// </summary>
        private void CriarIntermediadorTransacaoViewModel()
        {
            IntermediadorTransacao = new IntermediadorTransacaoViewModel(Dto.IntermediadorTransacao);
            IntermediadorTransacao.ProjectedAsViewModel();

            IntermediadorTransacao.PropertyChanged += IntermediadorTransacaoOnPropertyChanged;
        }

        private void IntermediadorTransacaoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }

        public void PreencherPresencaComprador()
        {
            // Keeps only presence indicators that implement INotaFiscalEletronica and casts them
            // back to CodigoDescricao for the projection.
            var proxq = AuxiliaresProjection.CodigoDescricaoProjection.ProjectedAsCollectionDto(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor.IndicadoresPresencaComprador.Dados.OfType<INotaFiscalEletronica>().Cast<CodigoDescricao>());

            IndicadoresPresencaComprador = new Lista<CodigoDescricaoDto>();
            IndicadoresPresencaComprador.Adicionar(proxq);

            IndicadoresPresencaComprador.Posicionar(x => x.Codigo == Dto.IndicadorPresencaComprador.Codigo);

            // The selection is written back into Dto on every change. Positioning done by
            // AtualizarIndicadorPresencaComprador therefore also updates Dto.
            IndicadoresPresencaComprador.WhenAlterouItemSelecionado.Subscribe(x => Dto.IndicadorPresencaComprador = x);
        }

        /// <summary>
        /// Rules apply in order, and the first match wins. A Dto code of 5 is never overwritten; an
        /// e-commerce emitter gives 2; NaoPresencialOutros gives 9; a customer UF differing from
        /// the company UF gives 9; otherwise 1. Example: customer UF "SP" and company UF "RJ" with
        /// neither emitter flag set gives 9. If both UFs are missing, both sides are null and
        /// compare equal, giving 1.
        /// </summary>
        public void AtualizarIndicadorPresencaComprador()
        {
            if (IndicadoresPresencaComprador.IsNull())
            {
                return;
            }

            if (Dto.IndicadorPresencaComprador.Codigo == 5)
            {
                return;
            }

            if (Dto.Empresa.Juridica?.Emitente?.IsEcommerce == true)
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 2);

                return;
            }

            if (Dto.Empresa.Juridica?.Emitente?.NaoPresencialOutros == true)
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 9);

                return;
            }

            if (Dto.Pessoa.EnderecoPrincipal?.Municipio?.UF?.Sigla != Dto.Empresa.EnderecoPrincipal?.Municipio?.UF?.Sigla)
            {
                IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 9);

                return;
            }

            IndicadoresPresencaComprador.Posicionar(a => a.Codigo == 1);
        }

        /// <summary>
        /// Does nothing when dto is not a MovimentacaoDto. The generic ref parameter is narrowed to
        /// item and the children are updated through it.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var item = dto as MovimentacaoDto;

            if (item.IsNull())
            {
                return;
            }

            item.IeSubstitutoTributario = IeSubstitutoTributario;
            item.OrientacaoDanfe = OrientacoesDanfe.ItemSelecionado;
            item.IndicadorPresencaComprador = IndicadoresPresencaComprador.ItemSelecionado;
            item.IndicadorOperacao = IndicadoresOperacao.ItemSelecionado;

            // Child view models write their own sections before the government fields.
            // Base.AtualizarDto runs last. IntermediadorTransacao is skipped when no intermediary
            // is selected.
            DocumentosAutorizadosDownloadNfeViewModel.AtualizarDto(ref item);

            DocumentoFiscalReferenciadoComboBoxViewModel.AtualizarDto(ref item);

            IntermediadorTransacao?.AtualizarDto(ref item);

            item.VendaOrgaoGovernamental = VendaOrgaoGovernamental;
            // Reads ItemSelecionado.Value, so these lists need a selection, which
            // ProjectedAsViewModel gives them with PosicionarNoPrimeiro.
            item.OrgaoGovernamental = OrgaosGovernamentais.ItemSelecionado.Value;
            item.PercentualReducaoAliquota = PercentualReducaoAliquota;
            item.TipoOperacaoEnteGovernamental = TiposOperacaoEnteGovernamental.ItemSelecionado.Value;
            item.ChaveAcessoDocumentoAnteriorGovernamental = ChaveAcessoDocumentoAnteriorGovernamental;

            item.IndicadorLocalOperacao = IndicadorLocalOperacao;

            base.AtualizarDto(ref item);
        }

        /// <summary>
        /// Rules apply in order. With no person, the first entry is selected. A person whose
        /// indicator has a description passes its code on. A person without an EstrangeiroDto and
        /// with classification code 6, 7 or 8 gets code 1. Anyone else gets code 0. Example: a
        /// person with an empty indicator description, classification 7 and no EstrangeiroDto
        /// selects code 1.
        /// </summary>
        public void AtualizarIndicadorOperacao()
        {
            if (IndicadoresOperacao.IsNull())
            {
                return;
            }

            if (Dto.Pessoa.Is<PessoaDtoNull>())
            {
                IndicadoresOperacao.PosicionarNoPrimeiro();

                return;
            }

            if (!Dto.Pessoa.IndicadorOperacao.Descricao.IsNullOrEmpty())
            {
                IndicadoresOperacao.Posicionar(x => x.Codigo == Dto.Pessoa.IndicadorOperacao.Codigo);
                return;
            }

            if (!Dto.Pessoa.Estrangeiro.IsExactlyObject<EstrangeiroDto>() &&
                (Dto.Pessoa.Classificacao.Codigo == 6 || Dto.Pessoa.Classificacao.Codigo == 7 || Dto.Pessoa.Classificacao.Codigo == 8))
            {
                IndicadoresOperacao.Posicionar(x => x.Codigo == 1);
                return;
            }

            IndicadoresOperacao.Posicionar(x => x.Codigo == 0);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// The stored intermediary subscription is released before the lists, and the base class is
        /// disposed last.
        /// </summary>
        public override void Dispose()
        {
            _disposable?.Dispose();
            _disposable = null;

            IndicadoresIntermediadorTransacao.Dispose();
            OrgaosGovernamentais.Dispose();
            IndicadoresPresencaComprador.Dispose();
            TiposOperacaoEnteGovernamental.Dispose();
            IndicadoresOperacao.Dispose();
            OrientacoesDanfe.Dispose();

            base.Dispose();
        }

        #endregion

        #endregion

        #endregion

        #region Commands

        /// <summary>
        /// Assigned in the constructor with PodeRemoverIndicadorLocalOperacao as its can-execute
        /// check.
        /// </summary>
        public DelegateCommand RemoverIndicadorLocalOperacaoCommand { get; set; }

        #endregion
    }
}
