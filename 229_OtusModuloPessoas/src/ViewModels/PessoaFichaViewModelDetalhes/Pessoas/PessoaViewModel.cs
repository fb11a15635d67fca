/*
 * Edits the main data of a person record. ProjectedAsViewModel copies a PessoaDto into bindable
 * properties and builds the classification, person type and operation indicator lists, and
 * AtualizarDto writes them back into a DTO. The person-type list receives this view model and the
 * three delegates given at construction, and its selection changes are re-raised as
 * AlterouTipoPessoaEvent. Classification changes reset the operation indicator for
 * non-contributors and refresh validity and the rural producer flag. ProjectedAsViewModel must run
 * before AtualizarDto, IsProdutorRural or Dispose, since those read the lists it creates.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model;
    using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.ViewModels;
    using Documentos.FichaDetalhes;

    public class PessoaViewModel : ViewModelAtivoBase<PessoaDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelSelecao
    {
        /// <summary>
        /// Raised once during projection with the starting person type, and again each time the
        /// type list changes its selection.
        /// </summary>
        public event EventHandler<TiposPessoa.TipoPessoa> AlterouTipoPessoaEvent;

        /// <summary>
        /// These delegates are stored only to be handed to the person-type list in
        /// ProjectedAsViewModel. The parameterless and DTO-only constructors leave them null, and
        /// those nulls are what gets passed on.
        /// </summary>
        private readonly Func<AutorizacaoDto> _permitirDocumentoDuplicado;
        private readonly Action<string, decimal, string> _aplicarPercentualSimplesNacional;
        private readonly Action _assinarServicoIMendes;

        public PessoaViewModel() { }

        public PessoaViewModel(PessoaDto dto) : base(dto) { }

        public PessoaViewModel(PessoaDto dto, Func<AutorizacaoDto> permitirDocumentoDuplicado, Action<string, decimal, string> aplicarPercentualSimplesNacional, Action assinarServicoIMendes) : base(dto)
        {
            _permitirDocumentoDuplicado = permitirDocumentoDuplicado;
            _aplicarPercentualSimplesNacional = aplicarPercentualSimplesNacional;
            _assinarServicoIMendes = assinarServicoIMendes;
        }

        /// <summary>
        /// Setting the image runs AvisoEmitente through the SetProperty change callback, which can
        /// show the emitter warning dialog.
        /// </summary>
        public BitmapSource Imagem
        {
            get { return GetProperty(() => Imagem); }
            set
            {
                SetProperty(() => Imagem, value, () =>
                {
                    AvisoEmitente(value);
                });
            }
        }

        /// <summary>
        /// The warning is skipped when the value is a BitmapImage. Any other value, null included,
        /// reaches the emitter check, and the dialog appears only when the person has a real
        /// emitter record rather than EmitenteDtoNull.
        /// </summary>
        public void AvisoEmitente(object image)
        {
            if (image is BitmapImage)
                return;

            if (Dto.Juridica.Emitente.IsNot<EmitenteDtoNull>())
            {
                DialogoFactory.MostrarDialogoConfirma("A imagem indicada substituirá os dados do emitente nos impressos, inclusive nos documentos fiscais. \nCertifique-se que a mesma contenha a identificação do emitente, composta no mínimo por:  Nome ou razão social, Endereço completo e Telefone."
                    , false, HorizontalAlignment.Center);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome' é obrigatório.")]
        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        public int DiaAcerto
        {
            get { return GetProperty(() => DiaAcerto); }
            set { SetProperty(() => DiaAcerto, value); }
        }

        public bool NaoProtestar
        {
            get { return GetProperty(() => NaoProtestar); }
            set { SetProperty(() => NaoProtestar, value); }
        }

        /// <summary>
        /// True only while the emitter is the EmitenteDtoNull placeholder, so it is false for any
        /// person that has an emitter record.
        /// </summary>
        public bool AtivoHabilitado
        {
            get { return !Dto.Juridica.Emitente.IsNot<EmitenteDtoNull>(); }
        }

        /// <summary>
        /// Uses an exact type check on EmitenteDto, unlike the IsNot check on EmitenteDtoNull used
        /// by AtivoHabilitado.
        /// </summary>
        public bool IsEmitente
        {
            get { return Dto.Juridica.Emitente.IsExactlyObject<EmitenteDto>(); }
        }

        public ClassificacaoComboBoxViewModel Classificacoes { get; set; }
        public TipoPessoaComboBoxViewModel TiposPessoa { get; set; }

        public Lista<CodigoDescricaoDto> IndicadoresOperacao
        {
            get { return GetProperty(() => IndicadoresOperacao); }
            set { SetProperty(() => IndicadoresOperacao, value); }
        }

        public string TipoCadastroPessoa
        {
            get { return GetProperty(() => TipoCadastroPessoa); }
            set { SetProperty(() => TipoCadastroPessoa, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public decimal PercentualFunrural
        {
            get { return GetProperty(() => PercentualFunrural); }
            set { SetProperty(() => PercentualFunrural, value); }
        }

        /// <summary>
        /// True when the selected classification code is 7 or 8. It decides whether AtualizarDto
        /// keeps PercentualFunrural or saves zero.
        /// </summary>
        public bool IsProdutorRural
        {
            get { return Classificacoes.ItemSelecionado.Codigo.Equals(8) || Classificacoes.ItemSelecionado.Codigo.Equals(7); }
        }

        /// <summary>
        /// Builds a new document sequence from the current Dto on every read; nothing is cached.
        /// </summary>
        public IEnumerable<Documento> ListaDocumento
        {
            get { return new DocumentoFactory().Criar(Dto); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Imagem = Dto.Imagem.Decompress().ToBitmapSource();
            Nome = Dto.Nome;
            DiaAcerto = Dto.DiaAcerto;
            // Classificacoes is created before TiposPessoa, and TiposPessoa receives this instance
            // along with the three stored delegates.
            Classificacoes = new ClassificacaoComboBoxViewModel(Dto.Classificacao);
            Observacao = Dto.Observacao;
            TiposPessoa = new TipoPessoaComboBoxViewModel(this, _permitirDocumentoDuplicado, _aplicarPercentualSimplesNacional, _assinarServicoIMendes);
            // The handler is attached before the initial raise below, and that raise reports the
            // starting selection to AlterouTipoPessoaEvent subscribers.
            TiposPessoa.AlterouItemSelecionadoEvent += TiposPessoaOnAlterouItemSelecionadoEvent;
            OnAlterouTipoPessoaEvent(TiposPessoa.ItemSelecionado);
            // Subscribed only after the constructor has already positioned the classification, so
            // the initial selection neither resets IndicadoresOperacao nor raises the refresh
            // notifications.
            Classificacoes.PropertyChanged += ClassificacoesOnPropertyChanged;
            TipoCadastroPessoa = PreencherTipoCadastro();

            var indicadoresOperacaoConsumidorFinal = MelriRa.Application.Core.Projections.AuxiliaresProjection.CodigoDescricaoProjection
                        .ProjectedAsCollectionDto(MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.IndicadoresOperacaoConsumidorFinal.Dados);

            // The list starts with a "Não definido" entry with code -1, followed by the projected
            // consumer-final indicators, so PosicionarNoPrimeiro selects that placeholder.
            IndicadoresOperacao = new Lista<CodigoDescricaoDto>();
            IndicadoresOperacao.Adicionar(new CodigoDescricaoDto { Codigo = -1, Descricao = "Não definido" });
            IndicadoresOperacao.Adicionar(indicadoresOperacaoConsumidorFinal);

            // A non-empty description is taken as a recorded indicator and matched by code. An
            // empty or null one selects the placeholder instead.
            if (!Dto.IndicadorOperacao.Descricao.IsNullOrEmpty())
            {
                IndicadoresOperacao.Posicionar(x => x.Codigo == Dto.IndicadorOperacao.Codigo);
            }
            else
            {
                IndicadoresOperacao.PosicionarNoPrimeiro();
            }

            NaoProtestar = Dto.NaoProtestar;
            PercentualFunrural = Dto.PercentualFunrural;
        }

        /// <summary>
        /// Reacts only to ItemSelecionado changes; any other property name returns early.
        /// </summary>
        private void ClassificacoesOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(Classificacoes.ItemSelecionado)))
                return;

            // Choosing NaoContribuinte puts the indicator back on the first entry, the -1
            // placeholder.
            if (Classificacoes.ItemSelecionado.Is<NaoContribuinte>())
            {
                IndicadoresOperacao.PosicionarNoPrimeiro();
            }

            // Validity, pendencies and IsProdutorRural depend on the classification, so bindings
            // are told to read them again.
            RaisePropertyChanged(() => Valid);
            RaisePropertyChanged(() => Pendencies);
            RaisePropertyChanged(() => IsProdutorRural);
        }

        /// <summary>
        /// Forwards the new person type to this view model's subscribers, then raises the
        /// activation event with the current Ativo value.
        /// </summary>
        private void TiposPessoaOnAlterouItemSelecionadoEvent(object sender, TiposPessoa.TipoPessoa tipoPessoa)
        {
            OnAlterouTipoPessoaEvent(tipoPessoa);
            OnAtivouEvent(Ativo);
        }

        /// <summary>
        /// Lists the roles present in the DTO, each one detected by its sub-DTO not being the
        /// matching Null placeholder, and joins them with ", " in the fixed order below. For
        /// example, a client that is also a supplier gives "Cliente, Fornecedor", and a person with
        /// no roles gives an empty string.
        /// </summary>
        private string PreencherTipoCadastro()
        {
            var listas = new List<string>();

            if (Dto.Cliente.IsNot<ClienteDtoNull>())
            {
                listas.Add("Cliente");
            }
            if (Dto.Fornecedor.IsNot<FornecedorDtoNull>())
            {
                listas.Add("Fornecedor");
            }
            if (Dto.Transportadora.IsNot<TransportadoraDtoNull>())
            {
                listas.Add("Transportadora");
            }
            if (Dto.Fisica.Vendedor.IsNot<VendedorDtoNull>())
            {
                listas.Add("Vendedor");
            }
            if (Dto.Fisica.Tecnico.IsNot<TecnicoDtoNull>())
            {
                listas.Add("Técnico");
            }
            if (Dto.Fisica.Entregador.IsNot<EntregadorDtoNull>())
            {
                listas.Add("Entregador");
            }
            if (Dto.Fisica.Frentista.IsNot<FrentistaDtoNull>())
            {
                listas.Add("Frentista");
            }
            if (Dto.Fisica.Farmaceutico.IsNot<FarmaceuticoDtoNull>())
            {
                listas.Add("Farmacêutico");
            }
            if (Dto.Fisica.Prescritor.IsNot<PrescritorDtoNull>())
            {
                listas.Add("Prescritor");
            }
            if (Dto.Fisica.Contabilista.IsNot<ContabilistaDtoNull>())
            {
                listas.Add("Contabilista");
            }
            if (Dto.Fisica.Paciente.IsNot<PacienteDtoNull>())
            {
                listas.Add("Paciente");
            }
            if (Dto.Juridica.Convenio.IsNot<ConvenioDtoNull>())
            {
                listas.Add("Convênio");
            }
            if (Dto.Juridica.AdministradoraCartao.IsNot<AdministradoraCartaoDtoNull>())
            {
                listas.Add("Administradora de cartão");
            }
            if (Dto.Juridica.Seguradora.IsNot<SeguradoraDtoNull>())
            {
                listas.Add("Seguradora");
            }
            // An emitter adds exactly one of "Matriz" or "Filial", chosen by IsMatriz.
            if (Dto.Juridica.Emitente.IsNot<EmitenteDtoNull>() && Dto.Juridica.Emitente.IsMatriz)
            {
                listas.Add("Matriz");
            }
            if (Dto.Juridica.Emitente.IsNot<EmitenteDtoNull>() && !Dto.Juridica.Emitente.IsMatriz)
            {
                listas.Add("Filial");
            }

            return string.Join(", ", listas);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any DTO that is not a PessoaDto is left unchanged.
            var pessoa = dto as PessoaDto;
            if (HelperObject.IsNull(pessoa))
                return;

            pessoa.Ativo = Ativo;
            pessoa.Imagem = Imagem.Compress();
            pessoa.Nome = Nome;
            pessoa.DiaAcerto = DiaAcerto;
            pessoa.Classificacao = Classificacoes.Dto();
            // Replaces Fisica, Juridica and Estrangeiro with new objects: a real DTO only for the
            // selected type and Null placeholders for the others.
            pessoa = TiposPessoa.Dto(pessoa);
            pessoa.Observacao = Observacao;
            // Authorizations are not edited here; they are copied from the projected Dto.
            pessoa.Autorizacoes = Dto.Autorizacoes;
            pessoa.IndicadorOperacao = IndicadoresOperacao.ItemSelecionado;
            pessoa.NaoProtestar = NaoProtestar;
            // The rural percentage is kept only for codes 7 and 8. For example, code 7 with 2.3
            // saves 2.3, while any other classification saves zero even if a value was typed.
            pessoa.PercentualFunrural = IsProdutorRural ? PercentualFunrural : decimal.Zero;

            base.AtualizarDto(ref pessoa);
        }

        public string ToTituloLista()
        {
            return "Pessoas";
        }

        /// <summary>
        /// For a transient record the title falls back to "Pessoa" when NomeDocumentoToText is null
        /// or empty. A persisted record always uses NomeDocumentoToText, even when it is empty.
        /// </summary>
        public string ToTituloFicha()
        {
            return Dto.IsTransient() ? !string.IsNullOrEmpty(Dto.NomeDocumentoToText) ? Dto.NomeDocumentoToText : "Pessoa"
                : Dto.NomeDocumentoToText;
        }

        /// <summary>
        /// Detaches both handlers before disposing the child lists and then the base.
        /// Classificacoes and TiposPessoa must already exist, so this depends on
        /// ProjectedAsViewModel having run.
        /// </summary>
        public override void Dispose()
        {
            Classificacoes.PropertyChanged -= ClassificacoesOnPropertyChanged;
            TiposPessoa.AlterouItemSelecionadoEvent -= TiposPessoaOnAlterouItemSelecionadoEvent;
            Classificacoes.Dispose();
            TiposPessoa.Dispose();
            base.Dispose();
        }

        protected virtual void OnAlterouTipoPessoaEvent(TiposPessoa.TipoPessoa e)
        {
            AlterouTipoPessoaEvent?.Invoke(this, e);
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Toggles the selection flag, so two calls return it to its original value.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }
    }
}
