/*
 * Edits and prints an animal certificate held in an ImpressoAtestadoDto, which can be one of three
 * kinds: vaccination (key 0), transit (key 1) or generic (key 2). ProjectedAsViewModel copies the
 * DTO into bindable properties, builds the kind list, loads the prescriber list and fills in
 * default dates and text. AtualizarDto writes those properties back into a DTO, and Imprimir picks
 * one of three report classes and shows its preview. ProjectedAsViewModel must run before
 * AlterouTipo or AtualizarDto, because both read TipoImpresso, which is only created there. The
 * selected kind is also stored in a static field that the static title validator reads, so every
 * instance shares it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Animais.Reports;

namespace Otus.Modulo.Animais.ViewModels
{
    /// <summary>
    /// Detail view model for one certificate record; Dto comes from the base class and is the
    /// record being edited.
    /// </summary>
    public class ImpressoFichaManutencaoViewModel
        : FichaManutencaoDetalheBase<ImpressoAtestadoDto>
    {
        /// <summary>
        /// The animal passed to every report built by Imprimir; it stays null after the
        /// one-argument constructor unless SetarAnimal is called before printing.
        /// </summary>
        private AnimalDto _animalDto;

        public ImpressoFichaManutencaoViewModel(ImpressoAtestadoDto baseDto)
            : base(baseDto)
        {
            // Only ImprimirCommand is assigned here; AdicionarCommand and RemoverCommand keep
            // whatever the view or base class sets.
            ImprimirCommand = new DelegateCommand<object>(Imprimir);
        }

        public ImpressoFichaManutencaoViewModel(ImpressoAtestadoDto baseDto, AnimalDto animalDto)
            : base(baseDto)
        {
            _animalDto = animalDto;
            ImprimirCommand = new DelegateCommand<object>(Imprimir);
        }

        public void SetarAnimal(AnimalDto animalDto)
        {
            _animalDto = animalDto;
        }

        /// <summary>
        /// Evaluated on every read, so a permission change is seen the next time the binding
        /// queries it.
        /// </summary>
        public bool PermiteManutencaoImpresso => DadosSistema.VerificarPermissao<Animal, PermitirManutencaoImpressoAnimal>();

        #region Commands

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }

        public ICommand ImprimirCommand { get; set; }

        /// <summary>
        /// The report type comes from the DTO passed as the command parameter, not from this view
        /// model's properties. A transit flag wins first; otherwise a non-empty title or content
        /// selects the generic report; otherwise the vaccination report is used. Example:
        /// AtestadoTransito false, empty title, content "x" gives the generic report.
        /// </summary>
        private void Imprimir(object obj)
        {
            var dto = obj as ImpressoAtestadoDto;

            if (dto.AtestadoTransito)
            {
                var report = new ImpressoAtestadoTransito(dto, _animalDto).Processar();
                
                report.ShowPreviewDialog();
            }
            else if (!dto.TituloImpressoGenerico.IsNullOrEmpty() || !dto.ConteudoImpressoGenerico.IsNullOrEmpty())
            {
                var report = new ImpressoAtestadoGenerico(dto, _animalDto).Processar();

                report.ShowPreviewDialog();
            }
            else
            {
                var report = new ImpressoAtestadoVacinacao(dto, _animalDto).Processar();

                report.ShowPreviewDialog();
            }
        }

        #endregion

        #region Cadastro

        /// <summary>
        /// Label for the current kind, read from the view model's own properties. Only the title is
        /// checked for the generic case, so content without a title still reads "Atestado de
        /// vacinação".
        /// </summary>
        public string TipoImpressoToText
        {
            get
            {
                if (AtestadoTransito)
                    return "Atestado de trânsito";

                if (!TituloImpressoGenerico.IsNullOrEmpty())
                    return "Atestado genérico";

                return "Atestado de vacinação";
            }
        }

        /// <summary>
        /// A new parameter is built on every read. It opens "PessoaListaView" and accepts only
        /// people whose Fisica.Prescritor is exactly a PrescritorDto, showing the message
        /// otherwise. On a valid choice it reloads the list positioned on the chosen Id.
        /// </summary>
        public ISelecaoCommandParameter VeterinarioCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView",
            veterinario => { ObterVeterinarios(veterinario.Id); },
            new ValidateParameterPessoa<PessoaDto>(pessoaDto =>
                pessoaDto.Fisica.Prescritor.IsExactlyObject<PrescritorDto>(),
                "Selecione um cadastro do tipo 'Prescritor'!",
                TipoPessoaCadastro.Prescritores,
                HorizontalAlignment.Center));

        /// <summary>
        /// Blocks the calling thread on .Result until the service returns the active prescribers,
        /// then replaces the whole list. When the reference is empty, the name and CRMV are left
        /// unchanged.
        /// </summary>
        public void ObterVeterinarios(string veterinarioReferencia)
        {
            var veterinarios = DadosSistema.GetService().Canal<IPessoaModuleService, Task<IEnumerable<PessoaDto>>>(service => service.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Prescritores))
                .Result;

            // Detach the handler from the old list before replacing it, so the discarded list can
            // no longer overwrite the name and CRMV.
            if (Veterinarios.IsNotNull())
                Veterinarios.AlterouItemSelecionadoEvent -= VeterinariosOnAlterouItemSelecionadoEvent;

            Veterinarios = new Lista<PessoaDto>();
            Veterinarios.AdicionarSemPosicionar(veterinarios);

            // Positioning happens before the handler is reattached, so the name and number are
            // copied explicitly here rather than through the event.
            if (!veterinarioReferencia.IsNullOrEmpty())
            {
                Veterinarios.Posicionar(x => x.Id.Equals(veterinarioReferencia));
                // If no Id matches, ItemSelecionado is null and the ?. chain short-circuits to
                // null, which leaves the field for the Required rule to report.
                VeterinarioNome = Veterinarios?.ItemSelecionado?.Nome.ToStringEmptyWhenNull();
                VeterinarioCrmv = Veterinarios?.ItemSelecionado?.Fisica?.Prescritor?.Numero;
            }

            // Attached last, so only selections made after loading update the name and CRMV.
            Veterinarios.AlterouItemSelecionadoEvent += VeterinariosOnAlterouItemSelecionadoEvent;
        }

        public Lista<PessoaDto> Veterinarios
        {
            get { return GetProperty(() => Veterinarios); }
            set { SetProperty(() => Veterinarios, value); }
        }

        /// <summary>
        /// Empty strings count as missing, so a cleared selection fails validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Veterinário' é obrigatório.")]
        public string VeterinarioNome
        {
            get { return GetProperty(() => VeterinarioNome); }
            set { SetProperty(() => VeterinarioNome, value); }
        }

        /// <summary>
        /// Copies the selected prescriber's name and registration number into the editable fields.
        /// </summary>
        private void VeterinariosOnAlterouItemSelecionadoEvent(object sender, PessoaDto pessoaDto1)
        {
            VeterinarioNome = Veterinarios.ItemSelecionado.Nome;
            VeterinarioCrmv = Veterinarios.ItemSelecionado.Fisica.Prescritor.Numero;
        }

        public string VeterinarioCrmv
        {
            get { return GetProperty(() => VeterinarioCrmv); }
            set { SetProperty(() => VeterinarioCrmv, value); }
        }

        public DateTime? DataImpressao
        {
            get { return GetProperty(() => DataImpressao); }
            set { SetProperty(() => DataImpressao, value); }
        }

        /// <summary>
        /// Key/label pairs for the three kinds; the key is what AlterouTipo switches on and what
        /// AtualizarDto tests for 2.
        /// </summary>
        public Lista<KeyValuePair<int, string>> TipoImpresso
        {
            get { return GetProperty(() => TipoImpresso); }
            set { SetProperty(() => TipoImpresso, value); }
        }

        /// <summary>
        /// AtestadoTransito, Generico and AtestadoVacinacao are set together by AlterouTipo so that
        /// exactly one is true after each call.
        /// </summary>
        public bool AtestadoTransito
        {
            get { return GetProperty(() => AtestadoTransito); }
            set { SetProperty(() => AtestadoTransito, value); }
        }

        public bool Generico
        {
            get { return GetProperty(() => Generico); }
            set { SetProperty(() => Generico, value); }
        }

        public bool AtestadoVacinacao
        {
            get { return GetProperty(() => AtestadoVacinacao); }
            set { SetProperty(() => AtestadoVacinacao, value); }
        }

        public string LaboratorioAntirabica
        {
            get { return GetProperty(() => LaboratorioAntirabica); }
            set { SetProperty(() => LaboratorioAntirabica, value); }
        }

        public string NomeComercialAntirabica
        {
            get { return GetProperty(() => NomeComercialAntirabica); }
            set { SetProperty(() => NomeComercialAntirabica, value); }
        }

        public string LoteAntirabica
        {
            get { return GetProperty(() => LoteAntirabica); }
            set { SetProperty(() => LoteAntirabica, value); }
        }

        public DateTime DataAplicacaoAntirabica
        {
            get { return GetProperty(() => DataAplicacaoAntirabica); }
            set { SetProperty(() => DataAplicacaoAntirabica, value); }
        }

        public DateTime DataVencimentoAntirabica
        {
            get { return GetProperty(() => DataVencimentoAntirabica); }
            set { SetProperty(() => DataVencimentoAntirabica, value); }
        }

        public string LaboratorioInternoAntiparasitario
        {
            get { return GetProperty(() => LaboratorioInternoAntiparasitario); }
            set { SetProperty(() => LaboratorioInternoAntiparasitario, value); }
        }

        public string NomeComercialInternoAntiparasitario
        {
            get { return GetProperty(() => NomeComercialInternoAntiparasitario); }
            set { SetProperty(() => NomeComercialInternoAntiparasitario, value); }
        }

        public string PrincipioAtivoInternoAntiparasitario
        {
            get { return GetProperty(() => PrincipioAtivoInternoAntiparasitario); }
            set { SetProperty(() => PrincipioAtivoInternoAntiparasitario, value); }
        }

        public DateTime DataAplicacaoInternoAntiparasitario
        {
            get { return GetProperty(() => DataAplicacaoInternoAntiparasitario); }
            set { SetProperty(() => DataAplicacaoInternoAntiparasitario, value); }
        }

        public string LaboratorioExternoAntiparasitario
        {
            get { return GetProperty(() => LaboratorioExternoAntiparasitario); }
            set { SetProperty(() => LaboratorioExternoAntiparasitario, value); }
        }

        public string NomeComercialExternoAntiparasitario
        {
            get { return GetProperty(() => NomeComercialExternoAntiparasitario); }
            set { SetProperty(() => NomeComercialExternoAntiparasitario, value); }
        }

        public string PrincipioAtivoExternoAntiparasitario
        {
            get { return GetProperty(() => PrincipioAtivoExternoAntiparasitario); }
            set { SetProperty(() => PrincipioAtivoExternoAntiparasitario, value); }
        }

        public DateTime DataAplicacaoExternoAntiparasitario
        {
            get { return GetProperty(() => DataAplicacaoExternoAntiparasitario); }
            set { SetProperty(() => DataAplicacaoExternoAntiparasitario, value); }
        }

        public string InformacoesAdicionais
        {
            get { return GetProperty(() => InformacoesAdicionais); }
            set { SetProperty(() => InformacoesAdicionais, value); }
        }

        public string AtestoAnimalVacinado
        {
            get { return GetProperty(() => AtestoAnimalVacinado); }
            set { SetProperty(() => AtestoAnimalVacinado, value); }
        }

        public string Revacinar
        {
            get { return GetProperty(() => Revacinar); }
            set { SetProperty(() => Revacinar, value); }
        }

        /// <summary>
        /// Points to Dto after projection and to the DTO last written by AtualizarDto.
        /// </summary>
        public ImpressoAtestadoDto DtoAtualizado
        {
            get { return GetProperty(() => DtoAtualizado); }
            set { SetProperty(() => DtoAtualizado, value); }
        }

        public string ConteudoImpressoGenerico
        {
            get { return GetProperty(() => ConteudoImpressoGenerico); }
            set { SetProperty(() => ConteudoImpressoGenerico, value); }
        }

        /// <summary>
        /// Validated by the static method below; the error text comes from this attribute, not from
        /// the returned result.
        /// </summary>
        [CustomValidation(typeof(ImpressoFichaManutencaoViewModel), nameof(ValidarTituloGenerico), ErrorMessage = "O campo 'Título' é obrigatório.")]
        public string TituloImpressoGenerico 
        { 
            get { return GetProperty(() => TituloImpressoGenerico); }
            set { SetProperty(() => TituloImpressoGenerico, value); }
        }

        /// <summary>
        /// Reads the shared static _tipoImpresso rather than any instance value. Any kind other
        /// than 2 passes; kind 2 passes only with a non-empty title. Example: generic kind with
        /// title "" fails and shows "O campo 'Título' é obrigatório.".
        /// </summary>
        public static ValidationResult ValidarTituloGenerico(object value, ValidationContext context)
        {
            var temp = value as string;

            if (_tipoImpresso != 2)
                return ValidationResult.Success;

            if (!temp.IsNullOrEmpty() && _tipoImpresso == 2)
                return ValidationResult.Success;

            return new ValidationResult(String.Empty);
        }

        /// <summary>
        /// Appends the selected observations to the generic content. Existing text is right-trimmed
        /// and followed by one space, then the contents are joined with spaces. Example: "Texto  "
        /// plus selections "A" and "B" gives "Texto A B".
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>
                    ("ObservacaoDadoAdicionalListaView", observacao =>
                    {
                        if (!string.IsNullOrEmpty(ConteudoImpressoGenerico))
                            ConteudoImpressoGenerico = ConteudoImpressoGenerico.TrimEnd() + " ";
                        
                        ConteudoImpressoGenerico += string.Join(" ", observacao.Select(x => x.Conteudo));
                    }, true);
            }
        }

        /// <summary>
        /// Set during projection from whether the user may run the Gerencial, Administrador or
        /// AdministradorIndustria functions.
        /// </summary>
        public bool PodePesquisarObservacao
        {
            get { return GetProperty(() => PodePesquisarObservacao); }
            set { SetProperty(() => PodePesquisarObservacao, value); }
        }

        /// <summary>
        /// Fetches one observation by reference through the service channel and returns only its
        /// Conteudo.
        /// </summary>
        public string ObterObservacaoPadrao(string referencia)
        {
            return
                DadosSistema.GetService()
                    .Canal<IObservacaoDadoAdicionalModuleService, ObservacaoDadoAdicionalDto>(
                        x => x.ObterObservacao(referencia)).Conteudo;
        }

        #endregion

        #region Base

        /// <summary>
        /// Order matters here. TipoImpresso is built and positioned before the handler is attached,
        /// so the initial positioning does not fire it, and AlterouTipo is then called once by
        /// hand.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PodePesquisarObservacao = DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
            // DateTime.MinValue marks a record that was never saved, so the current time is shown
            // instead; the antirabies and antiparasitic dates below follow the same rule.
            DataImpressao = Dto.DataInclusao == DateTime.MinValue ? DateTime.Now : Dto.DataInclusao;
            AtestadoTransito = Dto.AtestadoTransito;
            TipoImpresso = new Lista<KeyValuePair<int, string>>();
            TipoImpresso.Adicionar(new KeyValuePair<int, string>(0, "Atestado de vacinação"));
            TipoImpresso.Adicionar(new KeyValuePair<int, string>(1, "Atestado de trânsito"));
            TipoImpresso.Adicionar(new KeyValuePair<int, string>(2, "Atestado genérico"));
            // Initial kind: transit gives key 1; otherwise key 2 only when both title and content
            // are non-empty, else key 0. Example: title "X" with empty content opens as
            // vaccination (0).
            TipoImpresso.Posicionar(x => Dto.AtestadoTransito ? x.Key.Equals(1) :
                                        Dto.TituloImpressoGenerico.IsNullOrEmpty() ||
                                        Dto.ConteudoImpressoGenerico.IsNullOrEmpty() ?
                                        x.Key.Equals(0) : x.Key.Equals(2));
            TipoImpresso.AlterouItemSelecionadoEvent += TipoImpressoOnAlterouItemSelecionadoEvent;

            // Sets the three flags, writes the transit flag into Dto and stores the key in the
            // shared static field before any validation runs.
            AlterouTipo(TipoImpresso.ItemSelecionado.Key);

            DtoAtualizado = Dto;
            // Loads prescribers and, when the record has a stored reference, selects it and fills
            // the name and CRMV.
            ObterVeterinarios(Dto.VeterinarioReferencia);

            LaboratorioAntirabica = Dto.LaboratorioAntirabica;
            NomeComercialAntirabica = Dto.NomeComercialAntirabica;
            LoteAntirabica = Dto.LoteAntirabica;
            DataAplicacaoAntirabica = Dto.DataAplicacaoAntirabica == DateTime.MinValue ? DateTime.Now : Dto.DataAplicacaoAntirabica;
            DataVencimentoAntirabica = Dto.DataValidadeAntirabica == DateTime.MinValue ? DateTime.Now : Dto.DataValidadeAntirabica;

            LaboratorioInternoAntiparasitario = Dto.LaboratorioInternoAntiparasitario;
            NomeComercialInternoAntiparasitario = Dto.NomeComercialInternoAntiparasitario;
            PrincipioAtivoInternoAntiparasitario = Dto.PrincipioAtivoInternoAntiparasitario;
            DataAplicacaoInternoAntiparasitario = Dto.DataAplicacaoInternoAntiparasitario == DateTime.MinValue ? DateTime.Now : Dto.DataAplicacaoInternoAntiparasitario;

            LaboratorioExternoAntiparasitario = Dto.LaboratorioExternoAntiparasitario;
            NomeComercialExternoAntiparasitario = Dto.NomeComercialExternoAntiparasitario;
            PrincipioAtivoExternoAntiparasitario = Dto.PrincipioAtivoExternoAntiparasitario;
            DataAplicacaoExternoAntiparasitario = Dto.DataAplicacaoExternoAntiparasitario == DateTime.MinValue ? DateTime.Now : Dto.DataAplicacaoExternoAntiparasitario;

            InformacoesAdicionais = Dto.InformacoesAdicionais;
            AtestoAnimalVacinado = Dto.AtestoAnimalVacinado;
            Revacinar = Dto.Revacinar;

            TituloImpressoGenerico = Dto.TituloImpressoGenerico;
            // Uses the stored content when present; otherwise the configured default observation
            // if its reference is non-empty; otherwise the stored empty or null value.
            ConteudoImpressoGenerico = !Dto.ConteudoImpressoGenerico.IsNullOrEmpty() ? Dto.ConteudoImpressoGenerico : 
                                        !String.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.ObservacaoPadraoImpressoGenericoAnimal.Referencia) ? ObterObservacaoPadrao(DadosSistema.ConfiguracaoDto.Geral.ObservacaoPadraoImpressoGenericoAnimal.Referencia) :
                                        Dto.ConteudoImpressoGenerico;
        }

        /// <summary>
        /// Runs on every later user change of the kind list.
        /// </summary>
        private void TipoImpressoOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<int, string> keyValuePair)
        {
            AlterouTipo(keyValuePair.Key);
        }

        /// <summary>
        /// Any key other than 0 or 2 is treated as transit. Each branch writes AtestadoTransito
        /// into Dto immediately, and raises PropertyChanged on the title so its validator runs
        /// again with the new kind.
        /// </summary>
        public void AlterouTipo(int itemSelecionado)
        {
            switch (itemSelecionado)
            {
                case 0:
                    AtestadoVacinacao = true;
                    AtestadoTransito = false;
                    Generico = false;
                    Dto.AtestadoTransito = AtestadoTransito;
                    // Takes the key from TipoImpresso's current selection, not from the argument,
                    // so TipoImpresso must already exist and be positioned.
                    _tipoImpresso = TipoImpresso.ItemSelecionado.Key;
                    RaisePropertyChanged(nameof(TituloImpressoGenerico));
                    break;
                case 2:
                    Generico = true;
                    AtestadoTransito = false;
                    AtestadoVacinacao = false;
                    Dto.AtestadoTransito = AtestadoTransito;
                    _tipoImpresso = TipoImpresso.ItemSelecionado.Key;
                    RaisePropertyChanged(nameof(TituloImpressoGenerico));
                    break;
                default:
                    AtestadoTransito = true;
                    Generico = false;
                    AtestadoVacinacao = false;
                    Dto.AtestadoTransito = AtestadoTransito;
                    _tipoImpresso = TipoImpresso.ItemSelecionado.Key;
                    RaisePropertyChanged(nameof(TituloImpressoGenerico));
                    break;
            }
        }

        /// <summary>
        /// Static, so all instances share one value and the most recent AlterouTipo call on any
        /// instance decides what ValidarTituloGenerico sees.
        /// </summary>
        private static int _tipoImpresso = 0;

        /// <summary>
        /// Does nothing unless the DTO is an ImpressoAtestadoDto. Otherwise it copies every edited
        /// field into it, then hands it to the base class.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoTemp = dto as ImpressoAtestadoDto;

            if (dtoTemp.IsNull())
                return;

            DtoAtualizado = dtoTemp;
            // A cleared print date is stored as DateTime.MinValue, which projection later shows as
            // the current time.
            dtoTemp.DataInclusao = DataImpressao ?? DateTime.MinValue;
            dtoTemp.AtestadoTransito = AtestadoTransito;
            // Both stay null when no prescriber is selected.
            dtoTemp.Veterinario = Veterinarios?.ItemSelecionado;
            dtoTemp.VeterinarioReferencia = Veterinarios?.ItemSelecionado?.Id;
            dtoTemp.LaboratorioAntirabica = LaboratorioAntirabica;
            dtoTemp.NomeComercialAntirabica = NomeComercialAntirabica;
            dtoTemp.LoteAntirabica = LoteAntirabica;
            dtoTemp.DataAplicacaoAntirabica = DataAplicacaoAntirabica;
            dtoTemp.DataValidadeAntirabica = DataVencimentoAntirabica;
            dtoTemp.LaboratorioInternoAntiparasitario = LaboratorioInternoAntiparasitario;
            dtoTemp.NomeComercialInternoAntiparasitario = NomeComercialInternoAntiparasitario;
            dtoTemp.PrincipioAtivoInternoAntiparasitario = PrincipioAtivoInternoAntiparasitario;
            dtoTemp.DataAplicacaoInternoAntiparasitario = DataAplicacaoInternoAntiparasitario;
            dtoTemp.LaboratorioExternoAntiparasitario = LaboratorioExternoAntiparasitario;
            dtoTemp.NomeComercialExternoAntiparasitario = NomeComercialExternoAntiparasitario;
            dtoTemp.PrincipioAtivoExternoAntiparasitario = PrincipioAtivoExternoAntiparasitario;
            dtoTemp.DataAplicacaoExternoAntiparasitario = DataAplicacaoExternoAntiparasitario;
            dtoTemp.InformacoesAdicionais = InformacoesAdicionais;
            dtoTemp.AtestoAnimalVacinado = AtestoAnimalVacinado;
            dtoTemp.Revacinar = Revacinar;
            dtoTemp.TituloImpressoGenerico = TituloImpressoGenerico;
            // Generic content is kept only for kind 2, while the title is always copied. Example:
            // vaccination kind with content "abc" saves an empty content.
            dtoTemp.ConteudoImpressoGenerico = TipoImpresso.ItemSelecionado.Key.Equals(2) ? ConteudoImpressoGenerico : string.Empty;

            // Called after all fields are filled, so the base class receives the completed DTO.
            base.AtualizarDto(ref dtoTemp);
        }

        #endregion
    }
}
