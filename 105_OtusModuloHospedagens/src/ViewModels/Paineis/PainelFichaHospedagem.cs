/*
 * Holds the state behind a lodging (hospedagem) form panel: dates, guest counts, the guest being
 * entered, room prices, meals, images, files and accessibility, gender and nationality choices.
 * Most properties store their values through DevExpress GetProperty/SetProperty, so bound views
 * are notified on each change. Some setters also run a callback after the value changes. Changing
 * the dates or guest count hides the room-price selector, and setting a service refreshes
 * TemServico and moves focus. The main constructor stores the service, two panel selectors and a
 * navigation callback, binds each command to its handler and reads configuration to decide
 * UtilizaFNRH.
 */
using System;
using System.Collections.ObjectModel;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models.DadosSistema;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;


namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public partial class PainelFichaHospedagem : UpdateViewBindableBase, IPainel
    {
        #region Métodos e Campos Privados

        /// <summary>
        /// Set only by the main constructor; the parameterless constructor leaves this and the
        /// other injected fields null.
        /// </summary>
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Navigation callback taking a target name, a result handler and navigation parameters,
        /// stored as given.
        /// </summary>
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegar;
        private string _situacaoHospedagem;
        /// <summary>
        /// A plain public field, so changing it raises no property-change notification, unlike the
        /// GetProperty-backed properties.
        /// </summary>
        public bool IsImage;

        #endregion

        #region Propriedades

        /// <summary>
        /// Propriedade publica para enviar parametros via CommandParameters no XAML
        /// </summary>
        public virtual SelecaoCommandParameter<PaisDto> NacionalidadeCommandParameter
        {
            get
            {
                // A new parameter is built on every read; it names the list view to open, and its
                // callback copies the chosen PaisDto into Nacionalidade.
                return new SelecaoCommandParameter<PaisDto>("PaisListaView", paisDto =>
                {
                    Nacionalidade = paisDto;
                }, true);
            }
        }

        private void RemoverNacionalidade()
        {
            // Uses the PaisDtoNull null object rather than null, so the nationality is empty but
            // still an object.
            Nacionalidade = new PaisDtoNull();
        }

        /// <summary>
        /// Resets the guest entry to defaults: text cleared, comanda zero, adult checked and focus
        /// back on the person field.
        /// </summary>
        private void RemoverCliente()
        {
            NomeHospede = string.Empty;
            DocumentoHospede = string.Empty;
            ComandaHospede = 0;
            HospedeAdulto = true;
            FocoPessoa = true;
            TipoPessoa = string.Empty;

            // Each combo returns to its first item instead of having its selection cleared.
            Generos.PosicionarNoPrimeiro();
            Deficiencias.PosicionarNoPrimeiro();
            OpcoesDeficiencias.PosicionarNoPrimeiro();
            Racas.PosicionarNoPrimeiro();

            // Unlike RemoverNacionalidade, this sets a concrete country built from fixed
            // constructor values, not the empty null object, and marks the guest as not foreign.
            Nacionalidade = PaisProjection.ProjectedAsDto(new Pais(1058, "Brasil", "BR"));
            Estrangeiro = false;
        }

        public bool FocoQuantidadeHospede
        {
            get => GetProperty<bool>(() => FocoQuantidadeHospede);
            set => SetProperty(() => FocoQuantidadeHospede, value);
        }

        public string CodigoHospedagem
        {
            get => GetProperty<string>(() => CodigoHospedagem);
            set => SetProperty(() => CodigoHospedagem, value);
        }

        public HospedagemDto HospedagemDto
        {
            get => GetProperty<HospedagemDto>(() => HospedagemDto);
            set => SetProperty(() => HospedagemDto, value);
        }
        public PessoaDto Cliente
        {
            get => GetProperty<PessoaDto>(() => Cliente);
            set => SetProperty(() => Cliente, value);
        }
        public int ComandaClienteCadastrado
        {
            get => GetProperty<int>(() => ComandaClienteCadastrado);
            set => SetProperty(() => ComandaClienteCadastrado, value);
        }
        public DateTime DataInicialHospedagem
        {
            get => GetProperty<DateTime>(() => DataInicialHospedagem);
            // The callback runs after the date changes and hides the room-price selector, so a
            // selector shown for the previous period is not left on screen.
            set => SetProperty(() => DataInicialHospedagem, value, () =>
            {
                ExibirSelecionarQuartoPreco = false;
            });
        }
        public DateTime DataFinalHospedagem
        {
            get => GetProperty<DateTime>(() => DataFinalHospedagem);
            // Same reset as DataInicialHospedagem: changing the end date hides the room-price
            // selector.
            set => SetProperty(() => DataFinalHospedagem, value, () =>
            {
                ExibirSelecionarQuartoPreco = false;
            });
        }
        public int QuantidadeHospedes
        {
            get => GetProperty<int>(() => QuantidadeHospedes);
            // Changing the guest count hides the room-price selector as well, the same as either
            // date change.
            set => SetProperty(() => QuantidadeHospedes, value, () =>
            {
                ExibirSelecionarQuartoPreco = false;
            });
        }
        public DateTime PrevisaoCheckIn
        {
            get => GetProperty<DateTime>(() => PrevisaoCheckIn);
            set => SetProperty(() => PrevisaoCheckIn, value);
        }
        public DateTime PrevisaoCheckOut
        {
            get => GetProperty<DateTime>(() => PrevisaoCheckOut);
            set => SetProperty(() => PrevisaoCheckOut, value);
        }
        public ObservableCollection<QuartoDisponivel> QuartosLivres
        {
            get => GetProperty<ObservableCollection<QuartoDisponivel>>(() => QuartosLivres);
            set => SetProperty(() => QuartosLivres, value);
        }
        public string Observacao
        {
            get => GetProperty<string>(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }
        public string PlacaVeiculo
        {
            get => GetProperty<string>(() => PlacaVeiculo);
            set => SetProperty(() => PlacaVeiculo, value);
        }
        public Lista<SituacaoQuarto> SituacaoHospedagem
        {
            get => GetProperty<Lista<SituacaoQuarto>>(() => SituacaoHospedagem);
            set => SetProperty(() => SituacaoHospedagem, value);
        }
        public Lista<HospedesViewModel> ClientesViewModel
        {
            get => GetProperty<Lista<HospedesViewModel>>(() => ClientesViewModel);
            set => SetProperty(() => ClientesViewModel, value);
        }

        public string Mascara
        {
            get => GetProperty<string>(() => Mascara);
            set => SetProperty(() => Mascara, value);
        }

        public string NomeHospede
        {
            get => GetProperty<string>(() => NomeHospede);
            set => SetProperty(() => NomeHospede, value);
        }
        public string DocumentoHospede
        {
            get => GetProperty<string>(() => DocumentoHospede);
            set => SetProperty(() => DocumentoHospede, value);
        }
        public int ComandaHospede
        {
            get => GetProperty<int>(() => ComandaHospede);
            set => SetProperty(() => ComandaHospede, value);
        }
        public bool HospedeAdulto
        {
            get => GetProperty<bool>(() => HospedeAdulto);
            set => SetProperty(() => HospedeAdulto, value);
        }
        public decimal TotalPrePagamento
        {
            get => GetProperty<decimal>(() => TotalPrePagamento);
            set => SetProperty(() => TotalPrePagamento, value);
        }
        public bool Cafe
        {
            get => GetProperty<bool>(() => Cafe);
            set => SetProperty(() => Cafe, value);
        }
        public bool Almoco
        {
            get => GetProperty<bool>(() => Almoco);
            set => SetProperty(() => Almoco, value);
        }
        public bool Janta
        {
            get => GetProperty<bool>(() => Janta);
            set => SetProperty(() => Janta, value);
        }
        public bool ExibirSelecionarQuartoPreco
        {
            get => GetProperty<bool>(() => ExibirSelecionarQuartoPreco);
            set => SetProperty(() => ExibirSelecionarQuartoPreco, value);
        }
        public Lista<PeriodoPrecoQuartoDto> PeriodoPrecos
        {
            get => GetProperty<Lista<PeriodoPrecoQuartoDto>>(() => PeriodoPrecos);
            set => SetProperty(() => PeriodoPrecos, value);
        }
        public Lista<PeriodoPrecoHospedagemViewModel> DiariasViewModel
        {
            get => GetProperty<Lista<PeriodoPrecoHospedagemViewModel>>(() => DiariasViewModel);
            // TituloDataHora has no setter and no stored value, so the grid only sees a new title
            // when this callback raises its name.
            set => SetProperty(() => DiariasViewModel, value, () =>
            {
                // Atualiza o cabeçalho da grid
                RaisePropertyChanged(nameof(TituloDataHora));
            });
        }
        public string TituloDataHora
        {
            get
            {
                // Computed from configuration on each read: "Data" when hourly pricing is set to
                // false, and "Hora" for any other value.
                if (ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor == false)
                    return "Data";

                return "Hora";
            }
        }

        public string AgrupamentoReferencia
        {
            get => GetProperty<string>(() => AgrupamentoReferencia);
            set => SetProperty(() => AgrupamentoReferencia, value);
        }

        public int Adultos
        {
            // Uses the untyped GetProperty overload; the type is inferred from the expression,
            // with the same notification behaviour.
            get => GetProperty(() => Adultos);
            set => SetProperty(() => Adultos, value);
        }
        public int Criancas
        {
            get => GetProperty(() => Criancas);
            set => SetProperty(() => Criancas, value);
        }
        public string InformacaoPesquisa
        {
            get => GetProperty<string>(() => InformacaoPesquisa);
            set => SetProperty(() => InformacaoPesquisa, value);
        }
        public ProdutoServicoEmpresaDto Servico
        {
            get => GetProperty<ProdutoServicoEmpresaDto>(() => Servico);
            // After the service changes, focus moves to the person field. TemServico becomes false
            // only for the ProdutoServicoEmpresaDtoNull null object and true for any other
            // service.
            set => SetProperty(() => Servico, value, () =>
            {
                FocoPessoa = true;
                TemServico = Servico.IsNot<ProdutoServicoEmpresaDtoNull>();
            });
        }
        public bool TemServico
        {
            get => GetProperty<bool>(() => TemServico);
            set => SetProperty(() => TemServico, value);
        }

        public bool Estrangeiro
        {
            get => GetProperty<bool>(() => Estrangeiro);
            set => SetProperty(() => Estrangeiro, value);
        }
        public bool TemNacionalidade
        {
            get => GetProperty<bool>(() => TemNacionalidade);
            set => SetProperty(() => TemNacionalidade, value);
        }
        public bool TemDeficiencia
        {
            // Computed on each read from the selected deficiency option's description, compared
            // with the exact text "Sim". Reading it requires Deficiencias and its selected item to
            // be set. It raises no notification of its own.
            get { return Deficiencias.ItemSelecionado.Descricao == "Sim"; }
        }
        public bool UtilizaFNRH
        {
            get => GetProperty<bool>(() => UtilizaFNRH);
            set => SetProperty(() => UtilizaFNRH, value);
        }
        public bool FocoPessoa
        {
            get => GetProperty(() => FocoPessoa);
            set => SetProperty(() => FocoPessoa, value);
        }
        public bool FocoNumeroQuarto
        {
            get => GetProperty(() => FocoNumeroQuarto);
            set => SetProperty(() => FocoNumeroQuarto, value);
        }

        public string TipoPessoa
        {
            get => GetProperty(() => TipoPessoa);
            set => SetProperty(() => TipoPessoa, value);
        }

        public Lista<ImagemViewModel> Imagens
        {
            get => GetProperty(() => Imagens);
            set => SetProperty(() => Imagens, value);
        }

        /// <summary>
        /// Plain auto-properties that start as empty lists; replacing the list raises no
        /// property-change notification.
        /// </summary>
        public Lista<ImagemViewModel> ImagensExcluidas { get; set; } = new Lista<ImagemViewModel>();

        public Lista<ArquivoViewModel> ArquivosExcluidos { get; set; } = new Lista<ArquivoViewModel>();

        public DeficienciaViewComboBoxModel Deficiencias
        {
            get => GetProperty(() => Deficiencias);
            set => SetProperty(() => Deficiencias, value);
        }

        public OpcoesDeficienciaViewComboBoxModel OpcoesDeficiencias
        {
            get => GetProperty(() => OpcoesDeficiencias);
            set => SetProperty(() => OpcoesDeficiencias, value);
        }

        public GeneroViewComboBoxModel Generos
        {
            get => GetProperty(() => Generos);
            set => SetProperty(() => Generos, value);
        }

        #endregion

        #region Construtor

        /// <summary>
        /// Parameterless constructor: creates no commands and leaves every injected field null, so
        /// only bindable state is usable.
        /// </summary>
        public PainelFichaHospedagem() { }

        public PainelFichaHospedagem(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, Action<string, Action<NavigationResult>, NavigationParameters> navegar)
        {
            _navegar = navegar;
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            // Gravando starts false, so the instance begins outside a save.
            Gravando = false;

            // Commands given a second delegate use it as their can-execute check; the rest can
            // always run.
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);
            AdicionarClienteNaoCadastradoCommand = new DelegateCommand(AdicionarHospede, PodeAdicionarHospede);
            // Availability checking is asynchronous like saving, and its can-execute check decides
            // when the user may query free rooms.
            VerificarDisponibilidadeDatasCommand = new AsyncCommand(VerificarDisponibilidadeQuartos, PodeVerificarDisponibilidadeQuartos, false);
            CarregarImagemCommand = new DelegateCommand(CarregarImagem);
            CarregarArquivoCommand = new DelegateCommand(CarregarArquivo);
            // The generic commands take the image or file item from the command parameter bound in
            // the view.
            RemoverImagemCommand = new DelegateCommand<ImagemViewModel>(RemoverImagem);
            RemoverArquivoCommand = new DelegateCommand<ArquivoViewModel>(RemoverArquivo);
            AbrirAnexoImagemCommand = new DelegateCommand<ImagemViewModel>(AbrirAnexoImagem);
            AbrirAnexoArquivoCommand = new DelegateCommand<ArquivoViewModel>(AbrirAnexoArquivo);
            PesquisarProdutoServicoCommand = new DelegateCommand(PesquisarProduto);
            PesquisarPessoaCommand = new DelegateCommand(PesquisarPessoa);
            ControleFechaduraCommand = new DelegateCommand(AbrirControleFechadura, PodeAbrirControleFechadura);
            // Both remove commands call the private reset methods defined above in this class.
            RemoverNacionalidadeCommand = new DelegateCommand(RemoverNacionalidade);
            RemoverClienteCommand = new DelegateCommand(RemoverCliente);
            // FNRH use requires both the access key and the secret key to be non-empty; for
            // example, an access key with an empty secret key leaves UtilizaFNRH false.
            UtilizaFNRH = !ConfiguracaoDto.Geral.AccessKeyFNRH.Valor.IsNullOrEmpty() && !ConfiguracaoDto.Geral.SecretKeyFNRH.Valor.IsNullOrEmpty();
        }

        #endregion
    }
}
