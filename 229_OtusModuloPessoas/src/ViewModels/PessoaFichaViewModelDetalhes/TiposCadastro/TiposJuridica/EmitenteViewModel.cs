/*
 * Binds the issuer (emitente) section of a legal-entity person record for editing, on top of the
 * TipoCadastro base that holds the original EmitenteDto. ProjectedAsViewModel copies the dto into
 * bindable properties, builds the enum-backed lists and listens to the tax-regime combo.
 * AtualizarDto later writes the edited values back into a PessoaDto, so it relies on
 * ProjectedAsViewModel having run first. Commands let the user clear the UF, state taxation or
 * goal selections, and push a Simples Nacional ICMS credit percentage to an owner-supplied
 * callback after a yes/no confirmation. Dispose detaches the handler added to the regime combo.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Metas;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.Models;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    public class EmitenteViewModel : TipoCadastro<EmitenteDto, EmitenteDtoNull>
    {
        /// <summary>
        /// Callback from the owner that applies the percentage; it receives the UF abbreviation,
        /// the percentage and the state taxation id. A null callback keeps the apply command
        /// disabled.
        /// </summary>
        private readonly Action<string, decimal, string> _aplicarPercentualSimplesNacional;

        public EmitenteViewModel(EmitenteDto dto, Action<string, decimal, string> aplicarPercentualSimplesNacional) : base(dto)
        {
            AplicarPercentualSimplesNacionalCommand = new DelegateCommand(AplicarPercentualSimplesNacional, PodeAplicarPercentualSimplesNacional);
            RemoverUFCommand = new DelegateCommand(RemoverUF);
            RemoverTributacaoEstadualCommand = new DelegateCommand(RemoverTributacaoEstadual);
            RemoverMetaCommand = new DelegateCommand(RemoverMeta);
            _aplicarPercentualSimplesNacional = aplicarPercentualSimplesNacional;
        }

        /// <summary>
        /// Not read from the dto; it is derived from the selected regime during projection and
        /// whenever the combo selection changes.
        /// </summary>
        public bool IsSimplesNacional
        {
            get { return GetProperty(() => IsSimplesNacional); }
            set { SetProperty(() => IsSimplesNacional, value); }
        }

        public bool IsProdutorRural
        {
            get { return GetProperty(() => IsProdutorRural); }
            set { SetProperty(() => IsProdutorRural, value); }
        }

        /// <summary>
        /// Assigns the null-object UF instead of null, so the IsNot&lt;UFDtoNull&gt; check in
        /// AplicarPercentualSimplesNacional reads it as "all UFs".
        /// </summary>
        private void RemoverUF()
        {
            UF = new UFDtoNull();
        }

        /// <summary>
        /// A new parameter is built on each read; it names the list view to open and assigns the
        /// chosen UF back to this property.
        /// </summary>
        public ISelecaoCommandParameter UFSelecaoCommandParameter
        {
            get { return new SelecaoCommandParameter<UFDto>("UFListaView", uf => { UF = uf; }, true); }
        }

        public UFDto UF
        {
            get { return GetProperty(() => UF); }
            set { SetProperty(() => UF, value); }
        }

        /// <summary>
        /// Clearing uses the null object for the same reason as RemoverUF: the confirmation text
        /// then reads "em todas as tributações".
        /// </summary>
        private void RemoverTributacaoEstadual()
        {
            TributacaoEstadual = new TributacaoEstadualDtoNull();
        }

        public ISelecaoCommandParameter TributacaoEstadualSelecaoCommandParameter
        {
            get { return new SelecaoCommandParameter<TributacaoEstadualDto>("TributacaoEstadualListaView", tributacaoEstadual => { TributacaoEstadual = tributacaoEstadual; }, true); }
        }

        public TributacaoEstadualDto TributacaoEstadual
        {
            get { return GetProperty(() => TributacaoEstadual); }
            set { SetProperty(() => TributacaoEstadual, value); }
        }

        public decimal PercentualSimplesNacional
        {
            get { return GetProperty(() => PercentualSimplesNacional); }
            set { SetProperty(() => PercentualSimplesNacional, value); }
        }

        /// <summary>
        /// CanExecute of the apply command: it needs the callback, a Simples Nacional regime and a
        /// percentage above zero. For example, with 0 or a negative value the command stays
        /// disabled even under Simples Nacional.
        /// </summary>
        private bool PodeAplicarPercentualSimplesNacional()
        {
            return _aplicarPercentualSimplesNacional != null && IsSimplesNacional && PercentualSimplesNacional > 0;
        }

        /// <summary>
        /// Builds the scope text from the current selections. For example, with no UF and no
        /// taxation chosen and 3.5 entered, the dialog asks about applying 3.50% "em todas as UFs
        /// em todas as tributações". Any answer other than Yes leaves without calling the callback.
        /// </summary>
        private void AplicarPercentualSimplesNacional()
        {
            var strUF = UF != null && UF.IsNot<UFDtoNull>() ? $"na UF '{UF.Sigla}'" : "em todas as UFs";
            var strTributacaoEstadual =
                TributacaoEstadual != null && TributacaoEstadual.IsNot<TributacaoEstadualDtoNull>() ? $"na tributação estadual '{TributacaoEstadual.Descricao}'" : "em todas as tributações";

            if (DialogoFactory.MostrarDialogoSimNao($"Tem certeza que deseja aplicar {PercentualSimplesNacional:n2}% ao 'Percentual de crédito do ICMS Simples Nacional' {strUF} {strTributacaoEstadual}?", false, 0, HorizontalAlignment.Center) != MessageBoxResult.Yes)
                return;

            // Null UF or taxation becomes an empty string here. A null-object selection passes its
            // own Sigla or Id unchanged.
            _aplicarPercentualSimplesNacional.Invoke(UF?.Sigla ?? string.Empty, PercentualSimplesNacional, TributacaoEstadual?.Id ?? string.Empty);
        }

        public RamoAtividadeDto RamoAtividade
        {
            get { return GetProperty(() => RamoAtividade); }
            set { SetProperty(() => RamoAtividade, value); }
        }

        /// <summary>
        /// Ecommerce and NaoPresencialOutros exclude each other. SetProperty returns true only when
        /// the value really changed, and only a true value clears the other flag, so the two
        /// setters do not recurse forever.
        /// </summary>
        public bool Ecommerce
        {
            get { return GetProperty(() => Ecommerce); }
            set
            {
                if (SetProperty(() => Ecommerce, value) && value)
                {
                    NaoPresencialOutros = false;
                }
            }
        }

        public bool NaoPresencialOutros
        {
            get { return GetProperty(() => NaoPresencialOutros); }
            set
            {
                if (SetProperty(() => NaoPresencialOutros, value) && value)
                {
                    Ecommerce = false;
                }
            }
        }

        public string RamoAtividadeDescricao
        {
            get { return GetProperty(() => RamoAtividadeDescricao); }
            set { SetProperty(() => RamoAtividadeDescricao, value); }
        }

        public RegimeTributarioComboBoxViewModel RegimeTributario
        {
            get { return GetProperty(() => RegimeTributario); }
            set { SetProperty(() => RegimeTributario, value); }
        }

        /// <summary>
        /// Filled from the RegimeEspecialTributacao enum pairs during projection. Its selected item
        /// supplies the value written back in AtualizarDto.
        /// </summary>
        public Lista<KeyValuePair<string, RegimeEspecialTributacao>> RegimesEspeciaisTributacao { get; set; }

        public int RegimeApuracaoTributacao
        {
            get { return GetProperty(() => RegimeApuracaoTributacao); }
            set { SetProperty(() => RegimeApuracaoTributacao, value); }
        }

        /// <summary>
        /// Enum-backed list like RegimesEspeciaisTributacao. Its selected item becomes
        /// LocalidadeDistrito on save.
        /// </summary>
        public Lista<KeyValuePair<string, LocalidadeDistrito>> Distritos { get; set; }

        public BitmapSource ImagemNfse
        {
            get { return GetProperty(() => ImagemNfse); }
            set { SetProperty(() => ImagemNfse, value); }
        }

        public BitmapSource ImagemMarcaAgua
        {
            get { return GetProperty(() => ImagemMarcaAgua); }
            set { SetProperty(() => ImagemMarcaAgua, value); }
        }

        public int Transparencia
        {
            get { return GetProperty(() => Transparencia); }
            set { SetProperty(() => Transparencia, value); }
        }

        public bool IncentivadorCultural
        {
            get { return GetProperty(() => IncentivadorCultural); }
            set { SetProperty(() => IncentivadorCultural, value); }
        }

        public string AutorizacaoEspecialSimplificada
        {
            get { return GetProperty(() => AutorizacaoEspecialSimplificada); }
            set { SetProperty(() => AutorizacaoEspecialSimplificada, value); }
        }

        /// <summary>
        /// The values below are computed from global system data on every read and do not raise
        /// change notifications.
        /// </summary>
        public bool IsFarmacia => DadosSistema.IsFarmacia;

        public Visibility MostrarCamposNfse => DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Visible only when service invoice transmission is on and the logged company's
        /// municipality has the single fixed IBGE code compared here.
        /// </summary>
        public Visibility MostrarCamposDistritoMunicipioNfse => DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor && DadosSistema.EmpresaLogada.Municipio.CodigoIbge.Equals(1100205)
            ? Visibility.Visible
            : Visibility.Collapsed;

        /// <summary>
        /// Builds on MostrarCamposNfse, so the Equiplano fields never show while the NFS-e fields
        /// are hidden.
        /// </summary>
        public Visibility MostrarCamposEquiplano => MostrarCamposNfse == Visibility.Visible && DadosSistema.ConfiguracaoServidorDto.NFe.PadraoNfse == PadraoNfse.Equiplano ? Visibility.Visible : Visibility.Collapsed;

        public int IdEntidade
        {
            get { return GetProperty(() => IdEntidade); }
            set { SetProperty(() => IdEntidade, value); }
        }

        public MetaDto Meta
        {
            get { return GetProperty(() => Meta); }
            set { SetProperty(() => Meta, value); }
        }

        /// <summary>
        /// Same pattern as the UF parameter: a fresh parameter that opens MetaListaView and stores
        /// the chosen goal.
        /// </summary>
        public virtual SelecaoCommandParameter<MetaDto> MetaCommandParameter
        {
            get { return new SelecaoCommandParameter<MetaDto>("MetaListaView", meta => { Meta = meta; }, true); }
        }

        private void RemoverMeta()
        {
            Meta = new MetaDtoNull();
        }

        /// <summary>
        /// The base projection runs first. The rest copies dto values into the bindable properties
        /// that AtualizarDto reads back later.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            RamoAtividade = Dto.RamoAtividade;
            RamoAtividadeDescricao = Dto.RamoAtividade.RamoDeAtividade.RetornarDescricao();

            RegimeTributario = new RegimeTributarioComboBoxViewModel(Dto.RegimeTributario);

            IncentivadorCultural = Dto.IncentivadorCultural;

            RegimesEspeciaisTributacao = new Lista<KeyValuePair<string, RegimeEspecialTributacao>>();
            RegimesEspeciaisTributacao.Adicionar(Helper.HelperEnum.ObterParDeValores<RegimeEspecialTributacao>());
            // Posicionar selects the list entry whose enum value equals the one stored in the dto.
            RegimesEspeciaisTributacao.Posicionar(a => a.Value.Equals(Dto.RegimeEspecialTributacao));

            RegimeApuracaoTributacao = Dto.RegimeApuracaoTributacao;

            Distritos = new Lista<KeyValuePair<string, LocalidadeDistrito>>();
            Distritos.Adicionar(Helper.HelperEnum.ObterParDeValores<LocalidadeDistrito>());
            Distritos.Posicionar(a => a.Value.Equals(Dto.LocalidadeDistrito));

            // Computed once here for the initial regime. The subscription on the next line keeps
            // it current, and Dispose removes that subscription.
            IsSimplesNacional = RegimeTributario.ItemSelecionado is SimplesNacional || RegimeTributario.ItemSelecionado is SimplesNacionalMei || RegimeTributario.ItemSelecionado is SimplesNacionalMe;
            RegimeTributario.PropertyChanged += RegimeTributarioOnPropertyChanged;

            AutorizacaoEspecialSimplificada = Dto.AutorizacaoEspecialSimplificada;

            // Stored images are decompressed into bitmaps for display. AtualizarDto compresses
            // them again when saving.
            ImagemNfse = Dto.ImagemNfse.Decompress().ToBitmapSource();
            ImagemMarcaAgua = Dto.ImagemMarcaAgua.Decompress().ToBitmapSource();
            Transparencia = Dto.TransparenciaMarcaAgua;
            IsProdutorRural = Dto.IsProdutorRural;
            IdEntidade = Dto.IdEntidade;

            // Order matters when both flags arrive true. Setting Ecommerce true leaves
            // NaoPresencialOutros false, then setting NaoPresencialOutros true resets Ecommerce,
            // so NaoPresencialOutros wins.
            Ecommerce = Dto.IsEcommerce;
            NaoPresencialOutros = Dto.NaoPresencialOutros;

            Meta = Dto.Meta;
        }

        /// <summary>
        /// Reacts only to selection changes of the combo. Other property notifications from it are
        /// ignored.
        /// </summary>
        private void RegimeTributarioOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName.Equals("ItemSelecionado"))
            {
                IsSimplesNacional = RegimeTributario.ItemSelecionado is SimplesNacional || RegimeTributario.ItemSelecionado is SimplesNacionalMei || RegimeTributario.ItemSelecionado is SimplesNacionalMe;
            }
        }

        /// <summary>
        /// Any dto that is not a PessoaDto is left untouched, and the base update is skipped for it
        /// as well.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is PessoaDto pessoaDto))
                return;

            var juridicaDto = pessoaDto.Juridica;

            // When the section is not selected the issuer is replaced by the null object.
            // Otherwise a new dto is built: edited values come from this view model, and fields
            // this screen does not edit (point of sale, matrix flag, system, modules, MEI flag)
            // are copied from the original dto.
            juridicaDto.Emitente = !Selecionado
                           ? new EmitenteDtoNull()
                           : new EmitenteDto
                           {
                               RamoAtividade = RamoAtividade,
                               PontoDeVenda = Dto.PontoDeVenda,
                               IsMatriz = Dto.IsMatriz,
                               RegimeTributario = RegimeTributario.Dto(),
                               Sistema = Dto.Sistema,
                               ModulosAdicionais = Dto.ModulosAdicionais.ToListEmptyWhenNull(),
                               HabilitadoMei = Dto.HabilitadoMei,
                               RegimeEspecialTributacao = RegimesEspeciaisTributacao.ItemSelecionado.Value,
                               RegimeApuracaoTributacao = RegimeApuracaoTributacao,
                               IncentivadorCultural = IncentivadorCultural,
                               AutorizacaoEspecialSimplificada = AutorizacaoEspecialSimplificada,
                               LocalidadeDistrito = Distritos.ItemSelecionado.Value,
                               ImagemNfse = ImagemNfse.Compress(),
                               ImagemMarcaAgua = ImagemMarcaAgua.Compress(),
                               TransparenciaMarcaAgua = Transparencia,
                               IsProdutorRural = IsProdutorRural,
                               IdEntidade = IdEntidade,
                               Meta = Meta,
                               IsEcommerce = Ecommerce,
                               NaoPresencialOutros = NaoPresencialOutros
                           };

            // The base update receives the person dto only after its Emitente has been replaced.
            base.AtualizarDto(ref pessoaDto);
        }

        public ICommand AplicarPercentualSimplesNacionalCommand { get; set; }

        public ICommand RemoverUFCommand { get; set; }

        public ICommand RemoverTributacaoEstadualCommand { get; set; }

        public DelegateCommand RemoverMetaCommand { get; set; }

        /// <summary>
        /// Detaches the handler added in ProjectedAsViewModel before base disposal. It expects
        /// RegimeTributario to have been created by that projection.
        /// </summary>
        public override void Dispose()
        {
            RegimeTributario.PropertyChanged -= RegimeTributarioOnPropertyChanged;
            base.Dispose();
        }
    }
}
