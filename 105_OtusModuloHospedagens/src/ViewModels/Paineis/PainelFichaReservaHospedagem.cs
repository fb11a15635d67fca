/*
 * Drives a panel for creating or editing a lodging reservation. ProjetarHospedagem loads a
 * HospedagemDto into bindable properties and must run first, because it creates the lists and
 * combo models that every other member uses. The user sets the period and guest count and runs the
 * availability check, which fills QuartosLivres from the room groupings of the left panel's
 * PainelEsquerdoListaQuartos. Selecting a room loads its price periods and rebuilds one daily
 * price row per day or hour. Guests are added from a person search or typed in by hand. Gravar
 * copies everything into the DTO, sends it once per selected room, refreshes the left panel and
 * returns the right selector.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Contatos;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas;

using Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte;

using Otus.Modulo.Hospedagens.ViewModels.Motivos;


using System.Runtime.CompilerServices;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    /// <summary>
    /// Every property is stored through the base class's GetProperty/SetProperty. Where a third
    /// argument is passed to SetProperty, it is a callback run on change; here those callbacks keep
    /// the price section, descriptions and notifications in step.
    /// </summary>
    public class PainelFichaReservaHospedagem : UpdateViewBindableBase, IPainel
    {
        #region [ Campos ]

        /// <summary>
        /// Channel to the remote module services: Canal&lt;TService, TResult&gt; runs the lambda
        /// against the service contract. Some methods use Models.DadosSistema.GetService() instead
        /// of this field.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Right-hand selector. Voltar is called on it after a successful save and by FecharMethod.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Left-hand selector. Its current panel is either PainelEsquerdoMapaQuartos or
        /// PainelEsquerdoListaQuartos. The room groupings are always read from
        /// Get&lt;PainelEsquerdoListaQuartos&gt;(), both for labels and for availability.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Navigation delegate used to open PessoaListaView and ProdutoServicoListaView with
        /// parameters. Every call here passes an empty result callback, so the selection comes back
        /// only through the parameter's callback.
        /// </summary>
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegar;
        /// <summary>
        /// Description of the status that was selected when the reservation was projected. Gravar
        /// writes it into each new history entry as SituacaoAntiga.
        /// </summary>
        private string _situacaoHospedagem;

        #endregion

        #region [ Construtores]

        /// <summary>
        /// Creates an instance with no service, selectors, navigation delegate or commands
        /// assigned.
        /// </summary>
        public PainelFichaReservaHospedagem()
        {

        }

        /// <summary>
        /// Wires the collaborators and commands. It does not load any reservation data, so
        /// ProjetarHospedagem is still needed before the panel is usable.
        /// </summary>
        public PainelFichaReservaHospedagem(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo,
            Action<string, Action<NavigationResult>, NavigationParameters> navegar)
        {
            _navegar = navegar;
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;

            // Gravando is true only while Gravar runs. F7Command is the save command and is
            // enabled by PodeGravar.
            Gravando = false;
            F7Command = new AsyncCommand(Gravar, PodeGravar);

            FecharCommand = new DelegateCommand(FecharMethod);
            AdicionarClienteNaoCadastradoCommand = new DelegateCommand(AdicionarHospede, PodeAdicionarHospede);
            // The availability check is enabled by PodeVerificarDisponibilidadeQuartos, which
            // needs check-in not after check-out and at least one guest.
            VerificarDisponibilidadeDatasCommand = new AsyncCommand(VerificarDisponibilidadeQuartos, PodeVerificarDisponibilidadeQuartos, false);
            PesquisarPessoaCommand = new DelegateCommand(PesquisarPessoa);
            PesquisarProdutoServicoCommand = new DelegateCommand(PesquisarProduto);
            RemoverNacionalidadeCommand = new DelegateCommand(RemoverNacionalidade);
            RemoverClienteCommand = new DelegateCommand(RemoverCliente);
            // FNRH use is on only when both the access key and the secret key are non-empty. The
            // flag decides whether a nationality is required to add a guest and whether
            // AdicionarHospede writes the combo values back to the registered person.
            UtilizaFNRH = !HelperString.IsNullOrEmpty(Models.DadosSistema.ConfiguracaoDto.Geral.AccessKeyFNRH.Valor) &&
                          !HelperString.IsNullOrEmpty(Models.DadosSistema.ConfiguracaoDto.Geral.SecretKeyFNRH.Valor);
        }

        #endregion

        #region [ Propriedades ]

        #region Nacionalidade

        /// <summary>
        /// A new parameter is built on every read. It opens PaisListaView, and the country the user
        /// picks goes through the protected Nacionalidade setter, which also recomputes
        /// TemNacionalidade.
        /// </summary>
        public virtual SelecaoCommandParameter<PaisDto> NacionalidadeCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PaisDto>("PaisListaView", paisDto => Nacionalidade = paisDto, true);
            }
        }



        #region Remover Nacionalidade

        /// <summary>
        /// Sets the null-object country. The Nacionalidade setter then blanks
        /// NacionalidadeDescricao. With FNRH on and a document typed, TemNacionalidade becomes
        /// false, which disables adding the guest.
        /// </summary>
        private void RemoverNacionalidade()
        {
            Nacionalidade = new PaisDtoNull();
        }
        #endregion

        #region Remover Cliente

        /// <summary>
        /// Restores the guest-entry fields to the same defaults that AdicionarHospede leaves after
        /// adding: empty name, document and type, comanda 0, adult, first combo items, Brasil, not
        /// foreign. Cliente itself is left as is.
        /// </summary>
        private void RemoverCliente()
        {
            NomeHospede = string.Empty;
            DocumentoHospede = string.Empty;
            ComandaHospede = 0;
            HospedeAdulto = true;
            FocoPessoa = true;
            TipoPessoa = string.Empty;
            Generos.PosicionarNoPrimeiro();
            Deficiencias.PosicionarNoPrimeiro();
            OpcoesDeficiencias.PosicionarNoPrimeiro();
            Racas.PosicionarNoPrimeiro();
            // Projects the Brasil country as the default nationality. Every reset path in this
            // class uses the same value.
            Nacionalidade = PaisProjection.ProjectedAsDto(new Pais(1058, "Brasil", "BR"));
            Estrangeiro = false;
        }

        #endregion

        #endregion

        #region Pessoa 

        /// <summary>
        /// Replaced on each person search that does not return exactly one match. It carries the
        /// callback and the search text to PessoaListaView.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter { get; set; }
        #endregion

        #region Codigo Hospedagem

        public string CodigoHospedagem
        {
            get { return GetProperty(() => CodigoHospedagem); }
            set { SetProperty(() => CodigoHospedagem, value); }
        }

        #endregion

        #region HospedagemDto

        public HospedagemDto HospedagemDto
        {
            get { return GetProperty(() => HospedagemDto); }
            set { SetProperty(() => HospedagemDto, value); }
        }

        #endregion

        #region Periodo da Hospedagem


        /// <summary>
        /// Any change to check-in hides the room and price section. PodeGravar needs that section
        /// visible, so after editing the period the availability check has to run again before
        /// saving.
        /// </summary>
        public DateTime PrevisaoCheckIn
        {
            get { return GetProperty(() => PrevisaoCheckIn); }
            set
            {
                SetProperty(() => PrevisaoCheckIn, value, () =>
                {
                    ExibirSelecionarQuartoPreco = false;
                });
            }
        }

        /// <summary>
        /// Same rule as check-in: a changed check-out hides the price section until availability is
        /// checked again.
        /// </summary>
        public DateTime PrevisaoCheckOut
        {
            get { return GetProperty(()=> PrevisaoCheckOut); }
            set
            {
                SetProperty(() => PrevisaoCheckOut, value, () =>
                {
                    ExibirSelecionarQuartoPreco = false;
                });
            }
        }

        /// <summary>
        /// A changed guest count also hides the price section. The count decides which groupings
        /// qualify and which price is taken from each price table.
        /// </summary>
        public int QuantidadeHospedes
        {
            get { return GetProperty(() => QuantidadeHospedes); }
            set
            {
                SetProperty(() => QuantidadeHospedes, value, () =>
                {
                    ExibirSelecionarQuartoPreco = false;
                });
            }
        }
        #endregion

        #region Quartos Livres

        /// <summary>
        /// Rooms offered after the availability check. Key is the display text and Value is the
        /// room number. A change to each item's IsSelecionado reaches ItemPropertyChanged, which
        /// refreshes the summary text and the price periods.
        /// </summary>
        public ObservableCollection<QuartoDisponivel> QuartosLivres
        {
            get { return GetProperty(() => QuartosLivres); }
            set { SetProperty(() => QuartosLivres, value); }
        }

        /// <summary>
        /// Summary shown for the room selection; AtualizarTextoSelecionado sets it from the count
        /// of selected rooms.
        /// </summary>
        public string TextoItemSelecionado
        {
            get { return GetProperty(() => TextoItemSelecionado); }
            set { SetProperty(() => TextoItemSelecionado, value); }
        }
        #endregion

        #region Observação

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }
        #endregion

        #region Cliente já cadastrado já é Adulto

        public bool ClienteCadastradoAdulto
        {
            get { return GetProperty(() => ClienteCadastradoAdulto); }
            set { SetProperty(() => ClienteCadastradoAdulto, value); }
        }

        #endregion
                
        #region Hospedes


        /// <summary>
        /// Guests of the reservation, each wrapping a ClienteComandaDto. Gravar copies the wrapped
        /// DTOs into HospedagemDto.Hospedes. Duplicate checks in AdicionarHospede read this list.
        /// </summary>
        public Lista<HospedesViewModel> HospedesViewModel
        {
            get { return GetProperty(() => HospedesViewModel); }
            set { SetProperty(() => HospedesViewModel, value); }
        }

        #region Motivos da Viagem

        public MotivosViagemViewComboBoxModel MotivosViagem
        {
            get { return GetProperty(() => MotivosViagem); }
            set { SetProperty(() => MotivosViagem, value); }
        }

        #endregion

        #region Meios Transporte

        public MeiosTransporteViewComboBoxModel MeiosTransporte
        {
            get { return GetProperty(() => MeiosTransporte); }
            set { SetProperty(() => MeiosTransporte, value); }
        }

        #endregion

        #region Nome

        public string NomeHospede
        {
            get { return GetProperty(() => NomeHospede); }
            set { SetProperty(() => NomeHospede, value); }
        }

        #endregion

        #region Documento

        public string DocumentoHospede
        {
            get { return GetProperty(() => DocumentoHospede); }
            set { SetProperty(() => DocumentoHospede, value); }
        }

        #region Mascara

        /// <summary>
        /// Input mask for the document field. CallbackPessoa chooses it from the person type, and
        /// ProjetarHospedagem starts it on the CPF pattern.
        /// </summary>
        public string Mascara
        {
            get { return GetProperty(() => Mascara); }
            set { SetProperty(() => Mascara, value); }
        }

        #endregion

        #endregion

        #region Comanda

        /// <summary>
        /// Comanda number for the guest being entered. Zero means none, and zero is exempt from the
        /// duplicate check in AdicionarHospede.
        /// </summary>
        public int ComandaHospede
        {
            get { return GetProperty(() => ComandaHospede); }
            set { SetProperty(() => ComandaHospede, value); }
        }

        #endregion

        #region Tipo do Hospede

        public bool HospedeAdulto
        {
            get { return GetProperty(() => HospedeAdulto); }
            set { SetProperty(() => HospedeAdulto, value); }
        }

        /// <summary>
        /// Adding needs a name and a document. A nationality is needed only when FNRH is in use.
        /// For example, with FNRH on and the nationality removed after a document was typed,
        /// TemNacionalidade is false and the command stays disabled.
        /// </summary>
        private bool PodeAdicionarHospede()
        {
            return !NomeHospede.IsEmpty() && !DocumentoHospede.IsEmpty() && (TemNacionalidade || !UtilizaFNRH);
        }

        #endregion

        #region Telefone

        /// <summary>
        /// Registered person chosen through the search, if any. AdicionarHospede reads its phones
        /// and Id from it and, with FNRH on, updates its Fisica data. Manual entries leave whatever
        /// value was there before.
        /// </summary>
        public PessoaDto Cliente
        {
            get { return GetProperty(() => Cliente); }
            set { SetProperty(() => Cliente, value); }
        }

        #endregion

        #region Generos
        public GeneroViewComboBoxModel Generos
        {
            get { return GetProperty(() => Generos); }
            set { SetProperty(() => Generos, value); }
        }
        #endregion

        #region Racas
        public RacasViewComboBoxModel Racas
        {
            get { return GetProperty(() => Racas); }
            set { SetProperty(() => Racas, value); }
        }
        #endregion

        #region Deficiencias
        public DeficienciaViewComboBoxModel Deficiencias
        {
            get { return GetProperty(() => Deficiencias); }
            set { SetProperty(() => Deficiencias, value); }
        }
        #endregion

        #region OpcoesDeficiencias
        public OpcoesDeficienciaViewComboBoxModel OpcoesDeficiencias
        {
            get { return GetProperty(() => OpcoesDeficiencias); }
            set { SetProperty(() => OpcoesDeficiencias, value); }
        }
        #endregion

        #region Nacionalidade
        /// <summary>
        /// Display text of the nationality: the country name, or empty for the null-object country.
        /// </summary>
        public string NacionalidadeDescricao
        {
            get { return GetProperty(() => NacionalidadeDescricao); }
            set { SetProperty(() => NacionalidadeDescricao, value); }
        }
        /// <summary>
        /// The setter is protected, so views change it only through NacionalidadeCommandParameter
        /// or RemoverNacionalidade.
        /// </summary>
        public PaisDto Nacionalidade
        {
            get { return GetProperty(() => Nacionalidade); }
            protected set
            {
                SetProperty(() => Nacionalidade, value, () =>
                {
                    NacionalidadeDescricao = Nacionalidade.Is<PaisDtoNull>() ? string.Empty : string.Format("{0}", Nacionalidade.Nome);
                });

                // TemNacionalidade is recomputed on every assignment, even when the value is
                // unchanged, and only here. It therefore reflects DocumentoHospede as it was when
                // Nacionalidade was last set. It is true when the document is empty, a real
                // country is set, or FNRH is off.
                TemNacionalidade = DocumentoHospede.IsNullOrEmpty() || Nacionalidade.IsNot<PaisDtoNull>() || !UtilizaFNRH;
            }
        }
        #endregion

        #region Deficiencia
        /// <summary>
        /// Re-raises TemDeficiencia whenever the disability combo changes selection, since that
        /// property has no stored value of its own.
        /// </summary>
        private void DeficienciaOnAlterouItemSelecionadoEvent(object sender, Deficiencia deficiencia)
        {
            RaisePropertyChanged(()=> TemDeficiencia);
        }

        /// <summary>
        /// Computed from the selected disability's description, true only when it is exactly "Sim".
        /// It needs Deficiencias, which ProjetarHospedagem creates.
        /// </summary>
        public bool TemDeficiencia
        {
            get
            {
                return (Deficiencias.ItemSelecionado).Descricao == "Sim";
            }
        }
        #endregion

        #region Estrangeiro
        /// <summary>
        /// True when the chosen or edited person's type text is "Estrangeira". It is reset to false
        /// by every reset path.
        /// </summary>
        public bool Estrangeiro
        {
            get { return GetProperty(() => Estrangeiro); }
            set { SetProperty(() => Estrangeiro, value); }
        }
        #endregion

        #region TemNacionalidade

        /// <summary>
        /// Feeds PodeAdicionarHospede; the Nacionalidade setter is its only writer here.
        /// </summary>
        public bool TemNacionalidade
        {
            get { return GetProperty(() => TemNacionalidade); }
            set { SetProperty(() => TemNacionalidade, value); }
        }

        #endregion

        #region UtilizaFNRH

        public bool UtilizaFNRH
        {
            get { return GetProperty(() => UtilizaFNRH); }
            set { SetProperty(() => UtilizaFNRH, value); }
        }

        #endregion

        #region Foco Quantidade de Hospedes

        /// <summary>
        /// Focus flag: set true when a reservation is projected and false once the availability
        /// check succeeds.
        /// </summary>
        public bool FocoQuantidadeHospede
        {
            get { return GetProperty(() => FocoQuantidadeHospede); }
            set { SetProperty(() => FocoQuantidadeHospede, value); }
        }

        #endregion

        #region Foco Campo Numero do Quarto

        /// <summary>
        /// Focus flag moved to the room field after every availability check, including ones that
        /// end early.
        /// </summary>
        public bool FocoNumeroQuarto
        {
            get { return GetProperty(() => FocoNumeroQuarto); }
            set { SetProperty(() => FocoNumeroQuarto, value); }
        }

        #endregion
        #endregion

        #region Pré Pagamento

        /// <summary>
        /// Copied into the DTO on save; it is not recalculated from the daily rows.
        /// </summary>
        public decimal TotalPrePagamento
        {
            get { return GetProperty(() => TotalPrePagamento); }
            set { SetProperty(() => TotalPrePagamento, value); }
        }

        #endregion
        #region Pensao

        public bool Cafe
        {
            get { return GetProperty(() => Cafe); }
            set { SetProperty(() => Cafe, value); }
        }

        public bool Almoco
        {
            get { return GetProperty(() => Almoco); }
            set { SetProperty(() => Almoco, value); }
        }

        public bool Janta
        {
            get { return GetProperty(() => Janta); }
            set { SetProperty(() => Janta, value); }
        }
        #endregion

        #region ExibirSelecionarQuartoPreco

        /// <summary>
        /// Set true at the end of every availability check, and by ProjetarHospedagem for
        /// reservations that already exist. Set false by changes to check-in, check-out or guest
        /// count. PodeGravar requires it.
        /// </summary>
        public bool ExibirSelecionarQuartoPreco
        {
            #region Descrição
            /// <summary>
            /// Exibe ou oculta as informações das diárias e preços a serem cobrados
            /// </summary>
            #endregion
            get
            {
                return GetProperty(() => ExibirSelecionarQuartoPreco);
            }

            set
            {
                SetProperty(() => ExibirSelecionarQuartoPreco, value);
            }
        }
        #endregion

        #region PeriodoPrecos

        /// <summary>
        /// Price periods of the selected room's grouping. Its AlterouItemSelecionadoEvent reprices
        /// every daily row in place.
        /// </summary>
        public Lista<PeriodoPrecoQuartoDto> PeriodoPrecos
        {
            get { return GetProperty(() => PeriodoPrecos); }
            set { SetProperty(() => PeriodoPrecos, value); }
        }

        #endregion

        #region DiariasViewModel

        /// <summary>
        /// The change callback raises a notification after a new list is assigned.
        /// </summary>
        public Lista<PeriodoPrecoHospedagemViewModel> DiariasViewModel
        {
            #region Descrição
            /// <summary>
            /// Lista de diárias que serão exibidas no ListView para alterar os preços
            /// </summary>
            #endregion
            get
            {
                return GetProperty(() => DiariasViewModel);
            }

            set
            {
                SetProperty(() => DiariasViewModel, value, () =>
                {
                    RaisePropertyChanged(TituloDataHora);
                });
            }
        }

        #endregion

        #region TituloDataHora

        /// <summary>
        /// Column header for the daily rows. It follows the same configuration flag that picks
        /// hourly or daily rows in PreencherPrecos.
        /// </summary>
        public string TituloDataHora
        {
            get
            {
                return Models.DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor ? "Hora" : "Data";
            }
        }
        #endregion

        #region AgrupamentoReferencia

        /// <summary>
        /// Loaded from the DTO for display. On save the DTO's AgrupamentoReferencia is taken from
        /// the service lookup for each room, not from this property.
        /// </summary>
        public string AgrupamentoReferencia
        {
            get { return GetProperty(() => AgrupamentoReferencia); }
            set { SetProperty(() => AgrupamentoReferencia, value); }
        }

        #endregion

        #region Visitantes

        /// <summary>
        /// Adult and child counts loaded from the DTO for display.
        /// </summary>
        public int Adultos
        {
            get { return GetProperty(() => Adultos); }
            set { SetProperty(() => Adultos, value); }
        }

        public int Criancas
        {
            get { return GetProperty(() => Criancas); }
            set { SetProperty(() => Criancas, value); }
        }
        #endregion

        #region SituacaoHospedagem

        /// <summary>
        /// Status choices built from SituacoesQuartos codes 2 and 1. The selected item becomes the
        /// DTO's SituacaoHospedagem on save.
        /// </summary>
        public Lista<SituacaoQuarto> SituacaoHospedagem
        {
            get { return GetProperty(()=> SituacaoHospedagem); }
            set { SetProperty(()=> SituacaoHospedagem, value); }
        }

        #endregion

        #region Foco Pessoa

        /// <summary>
        /// Focus flag for the person field. It is set after each guest is added or cleared so the
        /// next guest can be typed.
        /// </summary>
        public bool FocoPessoa
        {
            get { return GetProperty(()=> FocoPessoa); }
            set { SetProperty(()=> FocoPessoa, value); }
        }

        #endregion

        #region Serviço

        /// <summary>
        /// Text typed for the service search. When it contains '*', only the text between the first
        /// and second '*' is searched; for example "2*ABC" searches "ABC".
        /// </summary>
        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        /// <summary>
        /// Service chosen for the reservation; it is written to HospedagemDto.Servico on save.
        /// </summary>
        public ProdutoServicoEmpresaDto Servico
        {
            get { return GetProperty(()=> Servico); }
            set { SetProperty(()=> Servico, value); }
        }
        #endregion

        #region Tipo Pessoa

        /// <summary>
        /// Registration type text of the current guest ("Física", "Jurídica" or "Estrangeira" in
        /// the shown checks). Empty for manual entries.
        /// </summary>
        public string TipoPessoa
        {
            get { return GetProperty(() => TipoPessoa); }
            set { SetProperty(() => TipoPessoa, value); }
        }

        #endregion
        #endregion

        #region [ Métodos ]

        #region PesquisarPessoa

        /// <summary>
        /// async void, so every failure must be caught here; the message is shown in a confirmation
        /// dialog. It searches active people of every registration type by the typed name, first
        /// page of up to 100.
        /// </summary>
        private async void PesquisarPessoa()
        {
            try
            {
                var objetoPesquisaHospedes = new PesquisaDto
                {
                    Informacao = new PesquisaPessoaDto
                    {
                        Informacao = NomeHospede.ToStringEmptyWhenNull(),
                        TipoPessoaCadastro = TipoPessoaCadastro.Todos
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                var result = await _service
                    .Canal<IPessoaModuleService, Task<PaginaEntityDto>>(service =>
                        service.PesquisarAtivosAsync(objetoPesquisaHospedes));

                // Keeps only PessoaDto entries from the page result before deciding between direct
                // fill and the list view.
                var resultado = result.Lista.OfType<PessoaDto>();

                ProcessarRetornoPesquisa(resultado);
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false, horizontalAlignment: HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Exactly one match fills the guest fields at once. Zero or several matches open
        /// PessoaListaView, seeded with the typed name and with CallbackPessoa as the selection
        /// callback, so both paths end in the same method.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<PessoaDto> resultado)
        {
            var resultadoComOsAdequados = resultado.ToListEmptyWhenNull();

            if (resultadoComOsAdequados.Count == 1)
            {
                CallbackPessoa(resultadoComOsAdequados.FirstOrDefault());
                return;
            }

            PessoaCommandParameter = new SelecaoCommandParameter<PessoaDto>("PessoaListaView", CallbackPessoa, true);
            PessoaCommandParameter.Parametros.Add("InformacaoPesquisa", NomeHospede);
            _navegar("PessoaListaView", navigationResult => { }, PessoaCommandParameter.Parametros);
        }

        /// <summary>
        /// Fills the guest entry from a person. It reads pessoa.Fisica and each of its sub-objects,
        /// so these must be non-null, null-object instances where empty.
        /// </summary>
        private void CallbackPessoa(PessoaDto pessoa)
        {
            Cliente = pessoa;

            // "Jurídica" gets the alphanumeric CNPJ mask, "Física" gets the CPF mask, and any
            // other type gets no mask.
            Mascara = pessoa.TipoCadastroToText.Equals("Jurídica") ? "AA.AAA.AAA/AAAA-AA" :
                pessoa.TipoCadastroToText.Equals("Física") ? "000.000.000-00" : string.Empty;

            NomeHospede = pessoa.ToText;
            // Foreign people are identified by their foreign id; everyone else by the formatted
            // CPF/CNPJ. A missing Estrangeiro object leaves the document null.
            DocumentoHospede = pessoa.TipoCadastroToText.Equals("Estrangeira")
                    ? pessoa.Estrangeiro?.IdEstrangeiro.ToStringEmptyWhenNull()
                    : pessoa.CpfCnpjFormatado;
            TipoPessoa = pessoa.TipoCadastroToText;

            Generos.Posicionar(x => x.Codigo.Equals(pessoa.Fisica.Genero.Codigo));
            Racas.Posicionar(x => x.Codigo.Equals(pessoa.Fisica.Raca.Codigo));
            Deficiencias.Posicionar(x => x.Codigo.Equals(pessoa.Fisica.Deficiencia.Codigo));
            OpcoesDeficiencias.Posicionar(x => x.Codigo.Equals(pessoa.Fisica.OpcaoDeficiencia.Codigo));
            // A person with no nationality defaults to Brasil. For a foreign person, the next step
            // then replaces it with the country of the main address. Each assignment recomputes
            // TemNacionalidade.
            Nacionalidade = pessoa.Fisica.Nacionalidade.Is<PaisDtoNull>() ? PaisProjection.ProjectedAsDto(new Pais(1058, "Brasil", "BR")) : pessoa.Fisica.Nacionalidade;
            if (pessoa.TipoCadastroToText.Equals("Estrangeira"))
            {
                Nacionalidade = pessoa.EnderecoPrincipal.Pais;
            }
            Estrangeiro = pessoa.TipoCadastroToText.Equals("Estrangeira");
        }
        #endregion

        #region Adicionar hospede

        /// <summary>
        /// Builds a ClienteComandaDto from the entry fields, appends it to the guest list and
        /// clears the entry for the next guest.
        /// </summary>
        private void AdicionarHospede()
        {
            // Rejects a second guest with the same non-empty document; the guest being entered is
            // not added.
            if (HospedesViewModel.Itens.Select(x => x.ClienteComanda.PessoaDocumento).Contains(DocumentoHospede) &&
                !DocumentoHospede.IsNullOrEmpty())
            {
                DialogoFactory.MostrarDialogoConfirma("Documento já cadastrado!", false, horizontalAlignment: HorizontalAlignment.Center);
                return;
            }

            // Rejects a repeated comanda number, but only when it is not zero, so several guests
            // may have no comanda.
            if (HospedesViewModel.Itens.Select(x => x.ClienteComanda.Comanda).Contains(ComandaHospede) && ComandaHospede != 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Comanda já cadastrada!", false, horizontalAlignment: HorizontalAlignment.Center);
                return;
            }

            // Phones are collected in order: cellulars text with spaces removed, the main phone,
            // then WhatsApp. Null and empty values are skipped, so a guest typed by hand, with no
            // Cliente, gets an empty list.
            var telefone = new List<string>();

            if (Cliente?.CelularesToText is { } celulares && !celulares.IsNullOrEmpty())
            {
                telefone.Add(Cliente?.CelularesToText.LimparEspacos());
            }

            if (Cliente?.TelefonePrincipal?.Numero is {} telefone1 && !telefone1.IsNullOrEmpty())
            {
                telefone.Add(Cliente?.TelefonePrincipal?.Numero);
            }

            if (Cliente?.TelefoneWhatsApp?.Numero is { } telefone2 && !telefone2.IsNullOrEmpty())
            {
                telefone.Add(Cliente?.TelefoneWhatsApp?.Numero);
            }

            var hospedes = new ClienteComandaDto
            {
                PessoaNome = NomeHospede.ToUpper(),
                PessoaDocumento = DocumentoHospede,
                PessoaReferencia = Cliente?.Id  ?? string.Empty,
                Adulto = HospedeAdulto,
                Telefone = telefone,
                Comanda = ComandaHospede,
                TipoPessoa = TipoPessoa.ToStringEmptyWhenNull(),
                Genero = Generos.Dto(),
                Raca = Racas.Dto(),
                Deficiencia = Deficiencias.Dto(),
                OpcaoDeficiencia = OpcoesDeficiencias.Dto(),
                Nacionalidade = Nacionalidade
            };

            // Runs before the guest is added, using the combo values still selected in the entry.
            AtualizarDadosCliente(Cliente);

            var hospedesViewModel = ObterHospedes(hospedes);
            // Guests added in this panel may have their comanda changed. Guests loaded by
            // ProjetarHospedagem do not get this flag set here.
            hospedesViewModel.PodeAlterarComanda = true;

            HospedesViewModel.Adicionar(hospedesViewModel);

            // Resets the entry fields and puts focus back on the person field for the next guest.
            NomeHospede = string.Empty;
            DocumentoHospede = string.Empty;
            ComandaHospede = 0;
            HospedeAdulto = true;
            FocoPessoa = true;
            TipoPessoa = string.Empty;
            Generos.PosicionarNoPrimeiro();
            Racas.PosicionarNoPrimeiro();
            Deficiencias.PosicionarNoPrimeiro();
            OpcoesDeficiencias.PosicionarNoPrimeiro();
            Nacionalidade = PaisProjection.ProjectedAsDto(new Pais(1058, "Brasil", "BR"));
            Estrangeiro = false;

        }

        /// <summary>
        /// With FNRH on, writes the combo values and the nationality into the person's Fisica
        /// object and sends an update. It exits when there is no person, when the person or its
        /// Fisica is a null object, or when FNRH is off.
        /// </summary>
        private void AtualizarDadosCliente(PessoaDto cliente)
        {
            if (cliente.IsNull())
            {
                return;
            }
            if (cliente.Is<PessoaDtoNull>())
            {
                return;
            }
            if (cliente.Fisica.Is<FisicaDtoNull>())
            {
                return;
            }

            if (!UtilizaFNRH)
            {
                return;
            }

            // These assignments change the same object held in Cliente, so the new values are
            // visible locally whatever the service does.
            cliente.Fisica.Genero = Generos.Dto();
            cliente.Fisica.Raca = Racas.Dto();
            cliente.Fisica.Deficiencia = Deficiencias.Dto();
            cliente.Fisica.OpcaoDeficiencia = OpcoesDeficiencias.Dto();
            cliente.Fisica.Nacionalidade = Nacionalidade;

            // The returned task is not awaited, so AdicionarHospede goes on without waiting for
            // the update or seeing its result.
            Models.DadosSistema.GetService().Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AtualizarAsync(cliente));
        }

        #endregion

        #region Pesquisar produto

        /// <summary>
        /// async void with its own catch: on any failure the search text is cleared and the message
        /// shown.
        /// </summary>
        private async void PesquisarProduto()
        {
            try
            {
                var informacao = InformacaoPesquisa.ToStringEmptyWhenNull().Contains("*") ? 
                    InformacaoPesquisa.ToStringEmptyWhenNull().Split('*')[1].ToStringEmptyWhenNull() :
                    InformacaoPesquisa.ToStringEmptyWhenNull();

                // The text is first passed through the barcode service. When that returns a
                // non-null internal code, the search uses the code; otherwise it uses the text as
                // typed.
                var infoCodigoBacaro =
                    ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);

                var objetoPesquisa = new PesquisaDto
                {
                    Informacao = new PesquisaProdutoServicoDto
                    {
                        Informacao = infoCodigoBacaro.IsNotNull() ? infoCodigoBacaro : informacao
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                // An empty search skips the service call. An empty result list then makes
                // ProcessarRetornoPesquisa open the list view with an empty filter.
                if (!informacao.IsNullOrEmpty())
                {
                    var result =
                        await
                            Models.DadosSistema.GetService()
                                .Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(
                                    service => service.PesquisarAtivosAsync(objetoPesquisa));

                    var resultado = result.Lista.OfType<ProdutoServicoEmpresaDto>();

                    ProcessarRetornoPesquisa(resultado, informacao);
                }
                else
                {
                    ProcessarRetornoPesquisa(new List<ProdutoServicoEmpresaDto>(), informacao);
                }
            }
            catch (Exception exception)
            {
                InformacaoPesquisa = string.Empty;
                DialogoFactory.MostrarDialogoConfirma(exception.Message, false, horizontalAlignment: HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// A single match is selected directly. Otherwise ProdutoServicoListaView opens with the
        /// search text and a validator that accepts only items whose ProdutoServico.Servico is
        /// exactly a ServicoDto, with a message shown for anything else.
        /// </summary>
        private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, string informacaoPesquisa)
        {
            var resultadoComOsAdequados = resultado.ToListEmptyWhenNull();

            if (resultadoComOsAdequados.Count == 1)
            {
                SelecionouProdutoServico(resultadoComOsAdequados.FirstOrDefault());
                return;
            }

            ProdutoServicoCommandParameter =
                new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView",
                    CallbackSelecaoProdutoServicoCommandParameter, new ValidateParameter<ProdutoServicoEmpresaDto>(
                        x => x.ProdutoServico.Servico.IsExactlyObject<ServicoDto>(),
                        "Selecione um cadastro do tipo 'Serviço'.",
                        HorizontalAlignment.Center));

            ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);
            _navegar("ProdutoServicoListaView", navigationResult => { }, ProdutoServicoCommandParameter.Parametros);
        }

        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter { get; set; }

        protected void CallbackSelecaoProdutoServicoCommandParameter(
            ProdutoServicoEmpresaDto produtoServico)
        {
            SelecionouProdutoServico(produtoServico);
        }

        /// <summary>
        /// Stores the chosen service and replaces the search text with its display text.
        /// </summary>
        protected void SelecionouProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            Servico = produtoServicoEmpresa;
            InformacaoPesquisa = produtoServicoEmpresa.ToText;
        }
        #endregion

        #region ObterHospedesViewModel

        /// <summary>
        /// Each guest row gets RemoverHospede as its remove action and its own edit command, gated
        /// by PodeEditar.
        /// </summary>
        private HospedesViewModel ObterHospedes(ClienteComandaDto clienteComanda)
        {
            var editarHospedeCommand = new DelegateCommand<object>(EditarHospede, PodeEditar);
            return new HospedesViewModel(clienteComanda, RemoverHospede, editarHospedeCommand);
        }

        /// <summary>
        /// Editing is allowed only while the name and document fields are both empty, so an entry
        /// in progress is never overwritten by a loaded guest.
        /// </summary>
        public bool PodeEditar(object obj)
        {
            return NomeHospede.IsNullOrEmpty() && DocumentoHospede.IsNullOrEmpty();
        }

        #endregion

        #region Editar Hospede

        /// <summary>
        /// Takes the guest out of the list and loads it back into the entry fields; the user must
        /// add it again with AdicionarHospede. Because it is removed first, re-adding with the same
        /// document or comanda passes the duplicate checks.
        /// </summary>
        private void EditarHospede(object comandasViewModel)
        {
            HospedesViewModel.Remover(comandasViewModel as HospedesViewModel);

            var hospedesViewModel = comandasViewModel as HospedesViewModel;
            var clienteComanda = hospedesViewModel.ClienteComanda;
            NomeHospede = clienteComanda.PessoaNome;
            DocumentoHospede = clienteComanda.PessoaDocumento;
            ComandaHospede = clienteComanda.Comanda;
            TipoPessoa = clienteComanda.TipoPessoa;
            Generos.Posicionar(x => x.Codigo.Equals(clienteComanda.Genero.Codigo));
            Racas.Posicionar(x => x.Codigo.Equals(clienteComanda.Raca.Codigo));
            Deficiencias.Posicionar(x => x.Codigo.Equals(clienteComanda.Deficiencia.Codigo));
            OpcoesDeficiencias.Posicionar(x => x.Codigo.Equals(clienteComanda.OpcaoDeficiencia.Codigo));
            Nacionalidade = clienteComanda.Nacionalidade;
            Estrangeiro = clienteComanda.TipoPessoa.Equals("Estrangeira");

        }

        #endregion

        #region Remover hospede

        /// <summary>
        /// Removes the row from the guest list; nothing is sent to the service until Gravar.
        /// </summary>
        private void RemoverHospede(object comandasViewModel)
        {
            HospedesViewModel.Remover(comandasViewModel as HospedesViewModel);
        }
        #endregion

        #region Pode Gravar

        /// <summary>
        /// Saving needs at least one selected room and the price section visible, which means an
        /// availability check has run since the period or guest count last changed.
        /// </summary>
        private bool PodeGravar()
        {
            return (QuartosLivres?.Any(x => x.IsSelecionado) ?? false) && ExibirSelecionarQuartoPreco;
        }
        #endregion

        #region SequenciaNumeracaoVisivel
        /// <summary>
        /// Derived from the DTO rather than stored, so it follows whatever HospedagemDto currently
        /// holds.
        /// </summary>
        public bool SequenciaNumeracaoVisivel
        {
            get { return this.HospedagemDto.IsTransient(); }
        }

        #endregion

        #region Gravando
        public bool Gravando
        {
            get { return GetProperty(() => Gravando); }
            set { SetProperty(() => Gravando, value); }
        }
        #endregion

        #region Gravar

        /// <summary>
        /// Saves the reservation, then returns the right selector. Declining the multi-room
        /// confirmation returns early: Gravando is reset by the finally block, but Voltar is
        /// skipped and the panel stays open.
        /// </summary>
        public async Task Gravar()
        {
            try
            {
                Gravando = true;

                // With two or more rooms selected, the user must confirm the list of room keys,
                // one per line.
                if (QuartosLivres.Count(x => x.IsSelecionado) > 1)
                {
                    var quartos = string.Join("\n", QuartosLivres.Where(q => q.IsSelecionado).Select(q=> q.Key));
                    if(DialogoFactory.MostrarDialogoSimNao($"Deseja hospedar nos seguintes quartos:\n{quartos}?") != MessageBoxResult.Yes)
                        return;
                }

                var hospedagensCriadas = new List<HospedagemDto>();

                // One HospedagemDto instance is refilled on each pass. While it is transient, it
                // is sent to AdicionarHospedagem once per selected room and the returned DTOs are
                // collected.
                foreach (var quarto in QuartosLivres.Where(x => x.IsSelecionado))
                {
                    // The status from code 2 is written to the DTO first, then replaced a few
                    // lines below by the combo's choice. The code-2 status remains only as
                    // NovaSituacaoQuarto in the history entry.
                    var situacaoHospedagemNovo = new SituacaoHospedagemDto
                    {
                        Codigo = SituacoesQuartos.ObterPorCodigo(2).Codigo,
                        Descricao = SituacoesQuartos.ObterPorCodigo(2).Descricao,
                        Cor = SituacoesQuartos.ObterPorCodigo(2).Cor
                    };

                    // Replaces the null-object DTO with a real one so the assignments below have
                    // an instance to write to.
                    if (this.HospedagemDto.Is<HospedagemDtoNull>())
                    {
                        this.HospedagemDto = new HospedagemDto();
                    }

                    this.HospedagemDto.Hospedes = HospedesViewModel.Itens.Select(x => x.ClienteComanda);
                    this.HospedagemDto.Quarto = quarto.Value;

                    // Waits synchronously for the room's grouping; its Id becomes the DTO's
                    // AgrupamentoReferencia.
                    var agrupamentoSelecionado = _service.Canal<IAgrupamentoQuartoModuleService, Task<AgrupamentoQuartoDto>>(x => x.ObterAgrupamentoQuartoEspecifico(quarto.Value)).Result;

                    this.HospedagemDto.AgrupamentoReferencia = agrupamentoSelecionado.Id;
                    // The daily values saved are the current rows, including any prices the user
                    // edited in the list.
                    this.HospedagemDto.ValoresDiaria = DiariasViewModel.Itens.Select(x => x.PeriodoPreco);
                    this.HospedagemDto.Observacao = this.Observacao;
                    this.HospedagemDto.PrevisaoCheckIn = this.PrevisaoCheckIn;
                    this.HospedagemDto.PrevisaoCheckOut = this.PrevisaoCheckOut;
                    this.HospedagemDto.SituacaoHospedagem = situacaoHospedagemNovo;
                    this.HospedagemDto.TotalPrePagamento = this.TotalPrePagamento;
                    this.HospedagemDto.Cafe = this.Cafe;
                    this.HospedagemDto.Almoco = this.Almoco;
                    this.HospedagemDto.Janta = this.Janta;
                    this.HospedagemDto.Usuario = Models.DadosSistema.NomeUsuario;
                    this.HospedagemDto.Servico = Servico;
                    this.HospedagemDto.QuantidadeHospedes = QuantidadeHospedes;
                    this.HospedagemDto.SituacaoHospedagem = new SituacaoHospedagemDto
                    {
                        Codigo = this.SituacaoHospedagem.ItemSelecionado.Codigo,
                        Descricao = this.SituacaoHospedagem.ItemSelecionado.Descricao,
                        Cor = this.SituacaoHospedagem.ItemSelecionado.Cor
                    };

                    this.HospedagemDto.MotivoViagem = this.MotivosViagem.Dto();
                    this.HospedagemDto.MeioTransporte = this.MeiosTransporte.Dto();

                    // The history is rebuilt as the existing entries plus one new entry. The entry
                    // is titled "Incluído" while the DTO is transient and "Editado" otherwise, and
                    // carries the user name and current time.
                    var historicoViewModel = new Lista<HistoricoHospedagemDto>();
                    historicoViewModel.Adicionar(this.HospedagemDto.HistoricoHospedagem);

                    historicoViewModel.Adicionar(new HistoricoHospedagemDto
                    {
                        DataHora = DateTime.Now,
                        Usuario = "" + Models.DadosSistema.NomeUsuario,
                        Titulo = this.HospedagemDto.IsTransient() ? "Incluído" : "Editado",
                        SituacaoAntiga = _situacaoHospedagem,
                        NovaSituacaoQuarto = new SituacaoHospedagemDto()
                        {
                            Codigo = situacaoHospedagemNovo.Codigo,
                            Descricao = situacaoHospedagemNovo.Descricao,
                            Cor = situacaoHospedagemNovo.Cor
                        },
                        IsCheckOut = false
                    });

                    this.HospedagemDto.HistoricoHospedagem = historicoViewModel.Itens;

                    // Only new reservations are sent inside the loop. An existing one is updated
                    // once, after the loop.
                    if (this.HospedagemDto.IsTransient())
                    {
                        var hospedagemDto = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AdicionarHospedagem(this.HospedagemDto));
                        hospedagensCriadas.Add(hospedagemDto);
                    }
                }

                // New reservations refresh the left panel with the created DTOs. Existing ones are
                // sent to AtualizarHospedagem, and the result goes to whichever left panel type is
                // showing.
                if (this.HospedagemDto.IsTransient())
                {
                    AtualizarPainelEsquerdo(hospedagensCriadas);
                }
                else if (_seletorEsquerdo.Painel.Is<PainelEsquerdoMapaQuartos>())
                {
                    var painelMapaQuartos = _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>();
                    painelMapaQuartos.Atualizar(await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AtualizarHospedagem(this.HospedagemDto)));
                }
                else
                {
                    var listaQuartos = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>();
                    listaQuartos.AtualizarHospedagem(await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AtualizarHospedagem(this.HospedagemDto)));
                }
            }
            catch (Exception e)
            {
                // The exception is shown and rethrown. Gravando is still cleared by the finally
                // block, and Voltar is not reached.
                HelperException.ShowLastException(e);
                throw;

            }
            finally
            {
                Gravando = false;
            }
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// The map panel is updated with each created reservation. The list panel instead re-runs
        /// its search with argument 1, once per created reservation.
        /// </summary>
        public void AtualizarPainelEsquerdo(IEnumerable<HospedagemDto> hospedagens)
        {
            foreach (var hos in hospedagens)
            {
                if (_seletorEsquerdo.Painel.Is<PainelEsquerdoMapaQuartos>())
                {
                    _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().Atualizar(hos);
                    continue;
                }

                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
            }
        }

        #endregion

        #region ObterDiariasViewModel

        /// <summary>
        /// Wraps one daily price DTO in the row view model shown in the daily list.
        /// </summary>
        private PeriodoPrecoHospedagemViewModel ObterDiariasViewModel(PeriodoPrecoHospedagemDto precos)
        {
            return new PeriodoPrecoHospedagemViewModel(precos);
        }

        #endregion

        #region ProjetarInformacoesHospedagem

        /// <summary>
        /// Must run before other members are used: it creates the guest, room, price, daily and
        /// status lists and every combo model. The title is set to "Inclusão de reserva" for new
        /// and existing reservations alike.
        /// </summary>
        public void ProjetarHospedagem(HospedagemDto hospedagemDto)
        {
            FocoQuantidadeHospede = true;
            HospedagemDto = hospedagemDto;
            Titulo = "Inclusão de reserva";
            CodigoHospedagem = hospedagemDto.NumeroSequenciaNumeracao.ToString();
            HospedesViewModel = new Lista<HospedesViewModel>();
            HospedesViewModel.Adicionar(hospedagemDto.Hospedes.Select(ObterHospedes));
            HospedeAdulto = true;

            QuartosLivres = new ObservableCollection<QuartoDisponivel>();

            // An existing reservation offers only its own room, labelled with the room number and
            // the description of the grouping that contains it. The grouping is looked up in the
            // list panel.
            if (!hospedagemDto.IsTransient())
            {

                var agrupamentoQuarto =
                    _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>()
                        .AgrupamentosQuartos.Itens.FirstOrDefault(
                            x => x.QuartosVinculados.Contains(hospedagemDto.Quarto));

                var quartoJaSelecionado = new QuartoDisponivel($"{hospedagemDto.Quarto.ToInt()} {agrupamentoQuarto.Descricao}", hospedagemDto.Quarto, false);
                quartoJaSelecionado.PropertyChanged += ItemPropertyChanged;

                QuartosLivres.Add(quartoJaSelecionado);
            }

            // When only one room is offered, which here means an existing reservation, it is
            // marked as selected.
            if (QuartosLivres.Count.Equals(1))
            {
                QuartosLivres.FirstOrDefault().SetarSelecionado(true);
            }

            // An unset check-in (DateTime.MinValue) starts at the current time;
            // RetornarDataCheckOut chooses the check-out.
            PrevisaoCheckIn = hospedagemDto.PrevisaoCheckIn.Equals(DateTime.MinValue) ? DateTime.Now : hospedagemDto.PrevisaoCheckIn;
            PrevisaoCheckOut = RetornarDataCheckOut(hospedagemDto);

            PeriodoPrecos = new Lista<PeriodoPrecoQuartoDto>();

            // Price periods are loaded here only for existing reservations. A new reservation gets
            // them after the availability check selects a room.
            if (!hospedagemDto.IsTransient())
            {
                PeriodoPrecos.AdicionarSemPosicionar(ObterPeriodoPrecoAgrupamentoQuarto());
            }

            // Subscribing before the daily rows are built means later selection changes reprice
            // those rows.
            PeriodoPrecos.AlterouItemSelecionadoEvent += PeriodoPrecosOnAlterouItemSelecionadoEvent;

            DiariasViewModel = new Lista<PeriodoPrecoHospedagemViewModel>();
            DiariasViewModel.Adicionar(hospedagemDto.ValoresDiaria.Select(ObterDiariasViewModel));

            Observacao = hospedagemDto.Observacao;

            TotalPrePagamento = hospedagemDto.TotalPrePagamento;

            Cafe = hospedagemDto.Cafe;

            Almoco = hospedagemDto.Almoco;

            Janta = hospedagemDto.Janta;


            AgrupamentoReferencia = hospedagemDto.AgrupamentoReferencia;

            Adultos = hospedagemDto.Adultos;
            Criancas = hospedagemDto.Criancas;

            Servico = hospedagemDto.Servico;
            // New reservations start with one guest; existing ones keep their saved count.
            QuantidadeHospedes = !hospedagemDto.IsTransient() ? hospedagemDto.QuantidadeHospedes : 1;

            // The combo is positioned on the DTO's status code, and that description is kept in
            // _situacaoHospedagem for the history entry written on save.
            SituacaoHospedagem = new Lista<SituacaoQuarto>();
            SituacaoHospedagem.Adicionar(SituacoesQuartos.ObterPorCodigo(2));
            SituacaoHospedagem.Adicionar(SituacoesQuartos.ObterPorCodigo(1));
            SituacaoHospedagem.Posicionar(x => x.Codigo.Equals(hospedagemDto.SituacaoHospedagem.Codigo));

            _situacaoHospedagem = SituacaoHospedagem.ItemSelecionado.Descricao;
            Mascara = "000.000.000-00";
            Estrangeiro = false;
            // Existing reservations show rooms and prices at once, so they can be saved without a
            // new check. New ones must run the availability check first.
            ExibirSelecionarQuartoPreco = !hospedagemDto.IsTransient();
            FocoPessoa = false;

            MotivosViagem = new MotivosViagemViewComboBoxModel(hospedagemDto.MotivoViagem);
            MeiosTransporte = new MeiosTransporteViewComboBoxModel(hospedagemDto.MeioTransporte);

            // Combos start on null-object selections. Only the disability combo gets an event
            // handler, and UnLoad detaches it.
            Generos = new GeneroViewComboBoxModel((GeneroDto)new GeneroDtoNull());
            Racas = new RacasViewComboBoxModel((RacaDto)new RacaDtoNull());
            Deficiencias = new DeficienciaViewComboBoxModel((DeficienciaDto)new DeficienciaDtoNull());
            Deficiencias.AlterouItemSelecionadoEvent += DeficienciaOnAlterouItemSelecionadoEvent;
            OpcoesDeficiencias = new OpcoesDeficienciaViewComboBoxModel((OpcoesDeficienciaDto)new OpcoesDeficienciaDtoNull());
            // Assigning the default nationality also initialises TemNacionalidade through the
            // setter.
            Nacionalidade = PaisProjection.ProjectedAsDto(new Pais(1058, "Brasil", "BR"));
        }
        #endregion

        #region RetornarDataCheckOut

        /// <summary>
        /// A DataPrevisaoCheckOut already set on the DTO wins. Otherwise the default depends on
        /// whether prices are hourly or daily.
        /// </summary>
        public DateTime RetornarDataCheckOut(HospedagemDto hospedagemDto)
        {

            var year = DateTime.Now.Year;
            var month = DateTime.Now.Month;
            var day = DateTime.Now.Day;
            var hour = DateTime.Now.Hour;
            // True when today is the last day of the current month; it drives the month and year
            // rollover below.
            var finalDiaDoMes = DateTime.DaysInMonth(year, month).Equals(day);

            if (!hospedagemDto.DataPrevisaoCheckOut.Equals(DateTime.MinValue))
            {
                return hospedagemDto.DataPrevisaoCheckOut;
            }

            // Daily pricing: tomorrow at the system's default check-out time. On the last day of a
            // month this moves to day 1 of the next month, and on the last day of December to
            // January of the next year.
            if (!Models.DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor)
            {
                return new DateTime(finalDiaDoMes && month == 12 ? year + 1 : year,
                    finalDiaDoMes ? month == 12 ? 1 : month + 1 : month,
                    finalDiaDoMes ? 1 : day + 1,
                    Models.DadosSistema.HorarioPadraoCheckOut.Hour,
                    Models.DadosSistema.HorarioPadraoCheckOut.Minute,
                    0);
            }

            // Hourly pricing: one hour from now, with the same minute and zero seconds. For
            // example, at 14:20 the result is 15:20 the same day. At 23:xx on the last day of a
            // non-December month it is day 1 of the next month at 00:xx.
            return new DateTime(finalDiaDoMes && month == 12 ? year + 1 : year,
                finalDiaDoMes && hour.Equals(23) ? month == 12 ? 1 : month + 1 : month,
                finalDiaDoMes && hour.Equals(23) ? 1 : day,
                hour + 1 >= 24 ? 0 : hour + 1,
                DateTime.Now.Minute,
                0);
        }
        #endregion

        #region VerificarDisponibilidadeDatas

        #region ObterHospedagens
        /// <summary>
        /// Reads the reservations of the first offered room. For an existing reservation, that is
        /// its own room, set by ProjetarHospedagem.
        /// </summary>
        private Task<IEnumerable<HospedagemDto>> ObterReservasDoQuarto(IHospedagemModuleService x) => x.ObterReservasPorNumeroQuarto(QuartosLivres.First().Value);

        /// <summary>
        /// Excludes the reservation being edited, so it never conflicts with itself.
        /// </summary>
        private bool HospedagemDiferente(HospedagemDto x) => x.Id != HospedagemDto.Id;

        /// <summary>
        /// The stored reservation's DataPrevisao* dates are the existing range and the panel's
        /// dates are the new one.
        /// </summary>
        private bool PeriodoEmConflito(HospedagemDto x) => VerificarPeriodos(x.DataPrevisaoCheckIn, x.DataPrevisaoCheckOut, PrevisaoCheckIn, PrevisaoCheckOut);

        private Task<IEnumerable<HospedagemDto>> ObterHospedagensDoPeriodo(IHospedagemModuleService x) => x.ObterHospedagensParaAdicionarReserva(PrevisaoCheckIn, PrevisaoCheckOut, 99);

        /// <summary>
        /// A grouping qualifies when any of its price periods has a price for exactly the current
        /// guest count. For example, a grouping priced only for 1 and 2 guests is left out when 3
        /// guests are entered.
        /// </summary>
        private bool AgrupamentoAtendeQuantidadeHospedes(AgrupamentoQuartoDto x) =>
            x.PeriodosPrecos.Any(y => y.PrecoPorQuantidadeHospede.Select(j => j.QuantidadeHospede).Contains(QuantidadeHospedes));

        #endregion

        public bool PodeVerificarDisponibilidadeQuartos()
        {
            // Equal check-in and check-out are accepted; zero or negative guests are not.
            return PrevisaoCheckIn <= PrevisaoCheckOut && QuantidadeHospedes > 0;
        }

        #region VerificarPeriodos
        /// <summary>
        /// True when the new range overlaps the stored one. The last clause alone is the usual
        /// open-interval test: each range starts before the other ends. With hours as numbers,
        /// stored 10–12 and new 12–14 give false, so back-to-back stays are allowed; new 10–12
        /// gives true.
        /// </summary>
        public static bool VerificarPeriodos(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada,
            DateTime dataInicialNova, DateTime dataFinalNova)
        {
            #region Descrição
            // Legenda Data final reserva(cadastrada) == DFC
            // Legenda Data inicial reserva(cadastrada) == DIC
            // Legenda Data final reserva(nova) == DFN
            //Legenda Data inicial reserva(nova) == DIN

            // DIC < DIN < DFC
            // DIC < DFN <= DFC
            // DIN < DIC && DFN > DFC
            //"Sobreposição exata"
            // DIC < DFN && DIN < DFC 
            #endregion
            return
                (dataInicialCadastrada < dataInicialNova &&
                    dataInicialNova < dataFinalCadastrada) ||
                (dataInicialCadastrada < dataFinalNova &&
                    dataFinalNova <= dataFinalCadastrada) ||
                (dataInicialNova < dataInicialCadastrada &&
                    dataFinalNova > dataFinalCadastrada) ||
                (dataInicialCadastrada < dataFinalNova &&
                    dataInicialNova < dataFinalCadastrada);

        }
        #endregion

        /// <summary>
        /// Has two paths. An existing reservation only checks its own room for conflicts. A new one
        /// rebuilds the list of free rooms. In every case, including early returns and rethrown
        /// errors, the finally block rebuilds the daily rows, shows the price section and hides the
        /// loader.
        /// </summary>
        public async Task VerificarDisponibilidadeQuartos()
        {
            try
            {

                LoaderProcessoService.MostrarLoader("Verificando disponibilidades...");

                if (!this.HospedagemDto.IsTransient())
                {
                    // On conflict the dates revert to the DTO's values. The setters hide the price
                    // section, but the finally block shows it again.
                    var hospedagens = await _service.Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemDto>>>(ObterReservasDoQuarto);

                    if (hospedagens.Where(HospedagemDiferente).Any(PeriodoEmConflito))
                    {
                        DialogoFactory.MostrarDialogoConfirma("O quarto ja possui uma reserva para o período.", false, horizontalAlignment: HorizontalAlignment.Center);
                        PrevisaoCheckIn = this.HospedagemDto.PrevisaoCheckIn;
                        PrevisaoCheckOut = this.HospedagemDto.PrevisaoCheckOut;
                    }

                    return;
                }

                // Every room with a reservation in the period counts as occupied.
                var hospedagensP = await _service.Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemDto>>>(ObterHospedagensDoPeriodo);

                var quartosOcupados = hospedagensP.Select(x => x.Quarto);

                // Candidates are the rooms of groupings that price the current guest count, plus
                // the rooms of groupings with no price periods at all, minus the occupied rooms.
                // Except also drops duplicates, so a room listed by two groupings appears once.
                var quartos = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>()
                                                                 .AgrupamentosQuartos.Itens
                                                                 .Where(AgrupamentoAtendeQuantidadeHospedes)
                                                                 .SelectMany(x => x.QuartosVinculados)
                                                                 .Concat(_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>()
                                                                                         .AgrupamentosQuartos.Itens
                                                                                         .Where(x => x.PeriodosPrecos.IsNull() ||
                                                                                                     x.PeriodosPrecos.Is<PeriodoPrecoHospedagemDtoNull>() ||
                                                                                                     !x.PeriodosPrecos.Any())
                                                                                         .SelectMany(x => x.QuartosVinculados))
                                                                 .Except(quartosOcupados);

                // With no free room, the daily rows and offered rooms are cleared before
                // returning. With nothing selected, PodeGravar stays false.
                if (!quartos.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Não existem quartos disponíveis para o período!",
                        false, horizontalAlignment: HorizontalAlignment.Center);

                    DiariasViewModel?.Limpar();
                    QuartosLivres?.Clear();
                    return;
                }

                QuartosLivres = new ObservableCollection<QuartoDisponivel>();

                foreach (var quartoLivreViewModel in quartos)
                {
                    var agrupamentoQuarto =
                    _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>()
                        .AgrupamentosQuartos.Itens.FirstOrDefault(
                            x => x.QuartosVinculados.Contains(quartoLivreViewModel));

                    // Label format is the room number followed by the description of the first
                    // grouping that lists the room.
                    var quartoLivre = new QuartoDisponivel($"{quartoLivreViewModel} {agrupamentoQuarto.Descricao}", quartoLivreViewModel, false);

                    quartoLivre.PropertyChanged += ItemPropertyChanged;
                    QuartosLivres.Add(quartoLivre);

                }

                // When check-in is still in the future, the status combo moves to the item with
                // code 2.
                if (PrevisaoCheckIn > DateTime.Now)
                {
                    SituacaoHospedagem.Posicionar(x => x.Codigo.Equals(2));
                }

                FocoQuantidadeHospede = false;
            }
            catch (Exception e)
            {
                // Writes the exception to the console and rethrows; the finally block still runs
                // first.
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                // Existing reservations keep their current rows so prices edited earlier survive
                // the rebuild; new reservations keep none.
                var diariaSalvas = HospedagemDto.IsTransient() ? new List<PeriodoPrecoHospedagemViewModel>() : DiariasViewModel.Itens.ToList();
                DiariasViewModel.Limpar();
                QuartosLivres.ForEach(x => x.PropertyChanged += ItemPropertyChanged);
                // Selecting the first room goes through ItemPropertyChanged and loads that room's
                // price periods. When it is the only room, AlterouQuartoSelecionado is also called
                // directly.
                QuartosLivres?.FirstOrDefault()?.SetarSelecionado(true);
                if (QuartosLivres.Count.Equals(1))
                {
                    AlterouQuartoSelecionado();
                }

                // Rebuilds the rows from the selected price period, then puts back the saved rows
                // whose date (and hour in hourly mode) still falls in the new range.
                PreencherPrecos();
                ManterDiariasSalvas(diariaSalvas);

                ExibirSelecionarQuartoPreco = true;
                FocoNumeroQuarto = true;
                // The loader is hidden through ThreadPrincipal, since the method resumes after
                // awaits.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }
        #endregion

        #region PropertyChanged

        /// <summary>
        /// Only selection changes matter: each one refreshes the summary text and reloads the price
        /// periods from the first selected room.
        /// </summary>
        private void ItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelecionado")
            {
                AtualizarTextoSelecionado();
                AlterouQuartoSelecionado();
            }
        }

        /// <summary>
        /// Two or more selected rooms show "SELECIONADOS: n", one shows its Key, and none shows the
        /// warning text.
        /// </summary>
        private void AtualizarTextoSelecionado()
        {
            var itensSelecionados = QuartosLivres.Where(x => x.IsSelecionado).ToList();

            if (itensSelecionados.Count > 1)
            {
                TextoItemSelecionado = $"SELECIONADOS: {itensSelecionados.Count}";
            }
            else if (itensSelecionados.Count == 1)
            {
                TextoItemSelecionado = itensSelecionados.First().Key;
            }
            else
            {
                TextoItemSelecionado = "NENHUM QUARTO SELECIONADO!";
            }
        }

        /// <summary>
        /// Replaces the price periods with those of the first selected room's grouping. The handler
        /// is attached before items are added, so a selection change during Adicionar or Posicionar
        /// reprices the daily rows.
        /// </summary>
        private void AlterouQuartoSelecionado()
        {
            PeriodoPrecos = new Lista<PeriodoPrecoQuartoDto>();

            PeriodoPrecos.AlterouItemSelecionadoEvent += PeriodoPrecosOnAlterouItemSelecionadoEvent;
            PeriodoPrecos.Adicionar(ObterPeriodoPrecoAgrupamentoQuarto());

            // Positions on the period whose validity strictly contains the check-in moment.
            PeriodoPrecos.Posicionar(x => x.DataHoraVigenciaInicial < PrevisaoCheckIn &&
                                                                     x.DataHoraVigenciaFinal > PrevisaoCheckIn);
        }
        #endregion

        #region Set PodeAlterarComanda

        /// <summary>
        /// Applies SetarPodeAlterarComanda to each guest row in the list.
        /// </summary>
        public void SetarPodeAlterarComanda()
        {
            HospedesViewModel.Itens
                .ForEach(x =>
                {
                    x.SetarPodeAlterarComanda();
                });
        }

        #endregion

        #region PreencherPrecos
        /// <summary>
        /// Clears the rows and rebuilds them hourly or daily, following the same configuration flag
        /// as TituloDataHora.
        /// </summary>
        private void PreencherPrecos()
        {
            DiariasViewModel.Limpar();

            if (Models.DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor)
            {
                PreencherPrecoHora();
                return;
            }

            PreencherPrecoDias();
        }

        /// <summary>
        /// Builds one row per hour from check-in, using the rounded hour count between the two
        /// dates; a count of zero still gives one row.
        /// </summary>
        public void PreencherPrecoHora()
        {
            var quantosDiasEntreDatas = HelperDate.QuantasHorasEntreDatasArredondado(PrevisaoCheckIn, PrevisaoCheckOut);
            var qtd = quantosDiasEntreDatas.Equals(0) ? 1 : quantosDiasEntreDatas;

            for (var i = 0; i < qtd; i++)
            {
                var data = PrevisaoCheckIn.AddHours(i);

                // Price rule: with zero or fewer guests, the first entry's price is used. With an
                // exact guest-count entry, that entry's price is used. Otherwise the last entry's
                // price is used. Without a selected period the price is zero. For example, entries
                // for 1, 2 and 3 guests with 5 guests entered give the price of the last entry.
                var precoPeriodo = new PeriodoPrecoHospedagemDto()
                {
                    Data = data,
                    Valor =
                        (QuantidadeHospedes <= 0
                            ? PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.FirstOrDefault().PrecoPeriodo
                            : PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.Select(x => x.QuantidadeHospede)
                                .Contains(QuantidadeHospedes) == true
                                ? PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.FirstOrDefault(x => x.QuantidadeHospede.Equals(QuantidadeHospedes))?.PrecoPeriodo
                                : PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.LastOrDefault()?.PrecoPeriodo)
                        ??
                        decimal.Zero
                };

                DiariasViewModel.Adicionar(ObterDiariasViewModel(precoPeriodo));
            }
        }

        /// <summary>
        /// Builds one row per day from check-in, each at the check-in time of day. A day count of
        /// zero, such as a same-day stay, still gives one row.
        /// </summary>
        public void PreencherPrecoDias()
        {
            var quantosDiasEntreDatas = HelperDate.QuantosDiasEntreDatas(PrevisaoCheckOut.Date, PrevisaoCheckIn.Date);
            var qtd = quantosDiasEntreDatas.Equals(0) ? 1 : quantosDiasEntreDatas;

            for (var i = 0; i < qtd; i++)
            {
                var data = PrevisaoCheckIn.AddDays(i);

                // Same price rule as the hourly rows: first entry for zero or fewer guests, exact
                // guest-count match, else last entry, else zero.
                var precoPeriodo = new PeriodoPrecoHospedagemDto()
                {
                    Data = data,
                    Valor =
                        (QuantidadeHospedes <= 0
                            ? PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.FirstOrDefault().PrecoPeriodo
                            : PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.Select(x => x.QuantidadeHospede)
                                .Contains(QuantidadeHospedes) == true
                                ? PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.FirstOrDefault(x => x.QuantidadeHospede.Equals(QuantidadeHospedes))?.PrecoPeriodo
                                : PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.LastOrDefault()?.PrecoPeriodo)
                        ??
                        decimal.Zero
                };

                DiariasViewModel.Adicionar(ObterDiariasViewModel(precoPeriodo));
            }
        }

        /// <summary>
        /// Each new row is swapped for a saved row with the same date. For example, saved days 1–3
        /// and a new range of days 2–5 keep the saved rows for days 2 and 3, new rows for days 4
        /// and 5, and drop day 1.
        /// </summary>
        private void ManterDiariasSalvas(IList<PeriodoPrecoHospedagemViewModel> diariasSalvas)
        {
            if (!diariasSalvas.Any())
            {
                return;
            }

            var precosAjustados = DiariasViewModel.Itens.Select(diaria => diariasSalvas.FirstOrDefault(salva => MesmaDataDiaria(salva, diaria)) ?? diaria).ToList();
            DiariasViewModel.Limpar();
            DiariasViewModel.Adicionar(precosAjustados);
        }

        /// <summary>
        /// Dates are compared by day, and in hourly mode also by hour; minutes are ignored.
        /// </summary>
        private bool MesmaDataDiaria(PeriodoPrecoHospedagemViewModel diariaSalva, PeriodoPrecoHospedagemViewModel diariaNova)
        {
            if (!diariaSalva.PeriodoPreco.Data.Date.Equals(diariaNova.PeriodoPreco.Data.Date))
            {
                return false;
            }

            return Models.DadosSistema.ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor
                ? diariaSalva.PeriodoPreco.Data.Hour.Equals(diariaNova.PeriodoPreco.Data.Hour)
                : true;
        }
        #endregion

        #region PeriodoPrecosOnAlterouItemSelecionadoEvent

        /// <summary>
        /// Reprices every existing row in place with the newly selected period and the same
        /// guest-count rule used when rows are built, replacing any prices the user edited. The
        /// list is then cleared and refilled with the same rows so the view updates.
        /// </summary>
        private void PeriodoPrecosOnAlterouItemSelecionadoEvent(object sender, PeriodoPrecoQuartoDto periodoPrecoQuartoDto)
        {
            var listDias = new Lista<PeriodoPrecoHospedagemViewModel>();

            var totalClientes = this.QuantidadeHospedes;

            foreach (var diaria in DiariasViewModel.Itens)
            {
                var dto = diaria.PeriodoPreco;
                dto.Valor = (totalClientes <= 0
                                ? periodoPrecoQuartoDto?.PrecoPorQuantidadeHospede?.FirstOrDefault().PrecoPeriodo
                                : periodoPrecoQuartoDto?.PrecoPorQuantidadeHospede?.Select(x => x.QuantidadeHospede)
                                    .Contains(totalClientes) == true
                                    ? periodoPrecoQuartoDto?.PrecoPorQuantidadeHospede?.FirstOrDefault(x => x.QuantidadeHospede.Equals(totalClientes))?.PrecoPeriodo
                                    : periodoPrecoQuartoDto?.PrecoPorQuantidadeHospede?.LastOrDefault()?.PrecoPeriodo)
                        ??
                        decimal.Zero;
                listDias.Adicionar(diaria);
            }

            DiariasViewModel.Limpar();
            DiariasViewModel.Adicionar(listDias.Itens);
        }
        #endregion

        #region ObterPeriodoPrecoAgrupamentoQuarto
        public IEnumerable<PeriodoPrecoQuartoDto> ObterPeriodoPrecoAgrupamentoQuarto()
        {

            // Waits synchronously for the grouping of the first selected room. When no room is
            // selected, 0 is passed as the room number.
            var quarto = _service.Canal<IAgrupamentoQuartoModuleService, Task<AgrupamentoQuartoDto>>(x =>
                x.ObterAgrupamentoQuartoEspecifico(QuartosLivres.FirstOrDefault(y => y.IsSelecionado)?.Value ?? 0)).Result;

            // Keeps price periods whose validity overlaps the stay, using the same four kinds of
            // tests as VerificarPeriodos. If none overlap, all the grouping's periods are returned
            // instead.
            var periodo = quarto?.PeriodosPrecos
                .Where(x => x.DataHoraVigenciaInicial < this.PrevisaoCheckIn &&
                             this.PrevisaoCheckOut < x.DataHoraVigenciaFinal ||
                             x.DataHoraVigenciaInicial < this.PrevisaoCheckOut &&
                             this.PrevisaoCheckOut <= x.DataHoraVigenciaFinal ||
                             this.PrevisaoCheckIn < x.DataHoraVigenciaInicial &&
                             this.PrevisaoCheckOut > x.DataHoraVigenciaFinal ||
                             x.DataHoraVigenciaInicial < this.PrevisaoCheckOut &&
                             this.PrevisaoCheckIn < x.DataHoraVigenciaFinal);

            return periodo?.Any() == true ? periodo : quarto?.PeriodosPrecos;
        }

        #endregion

        #region Fechar 

        /// <summary>
        /// Returns the right selector without saving anything.
        /// </summary>
        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        #endregion

        #region Load

        public void Load()
        {

        }

        #endregion

        #region Unload

        /// <summary>
        /// Clears the guest entry, detaches the room and disability handlers and disposes the price
        /// list and combos. The combos must exist, which means ProjetarHospedagem has run.
        /// </summary>
        public void UnLoad()
        {
            Cliente = new PessoaDtoNull();
            NomeHospede = string.Empty;
            DocumentoHospede = string.Empty;
            TextoItemSelecionado = string.Empty;
            ComandaHospede = 0;
            FocoPessoa = false;
            FocoNumeroQuarto = false;

            QuartosLivres?.ForEach(x => x.PropertyChanged -= ItemPropertyChanged);
            PeriodoPrecos?.Dispose();
            Deficiencias.AlterouItemSelecionadoEvent -= DeficienciaOnAlterouItemSelecionadoEvent;
            Generos.Dispose();
            Racas.Dispose();
            Deficiencias.Dispose();
            OpcoesDeficiencias.Dispose();
            
        }

        #endregion

        #region Titulo

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        #endregion

        #region PodeVoltar

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        #endregion

        #endregion

        #region [ Commands ]

        /// <summary>
        /// Save command; it runs Gravar when PodeGravar allows.
        /// </summary>
        public ICommand F7Command { get; set; }
        public ICommand F9Command { get; set; }
        public ICommand FecharCommand { get; set; }
        public ICommand AdicionarComandaCommand { get; set; }
        /// <summary>
        /// Runs AdicionarHospede for guests filled from a search as well as for those typed by
        /// hand.
        /// </summary>
        public ICommand AdicionarClienteNaoCadastradoCommand { get; set; }
        public ICommand VerificarDisponibilidadeDatasCommand { get; set; }
        public ICommand PesquisarPessoaCommand { get; set; }
        public ICommand PesquisarProdutoServicoCommand { get; set; }
        public DelegateCommand RemoverNacionalidadeCommand { get; set; }
        public DelegateCommand RemoverClienteCommand { get; set; }
        #endregion
    }
}
