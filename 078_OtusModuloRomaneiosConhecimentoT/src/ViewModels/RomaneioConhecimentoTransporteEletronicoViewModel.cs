/*
 * Edits a shipment record backed by a DTO: a list of referenced CT-e entries, a carrier with its
 * vehicles, the plate and capacities, dates, driver and notes. ProjectedAsViewModel copies the DTO
 * into bindable properties and loads the carrier's vehicles, and AtualizarDto writes those
 * properties back. Picking CT-es from a list view refreshes each one through a service on a
 * background thread. Each refreshed CT-e then goes to an injected check callback, which may add it
 * on the main thread as a new entry. That entry takes the tomador's name, municipality and
 * district from the party chosen by TipoTomador. Changing the carrier rebuilds Veiculos, and
 * selecting a vehicle copies its plate and capacities; Dispose detaches the handler that
 * ProjectedAsViewModel attaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    public class RomaneioConhecimentoTransporteEletronicoViewModel : ViewModelDtoBase<RomaneioConhecimentoTransporteEletronicoDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Receives each refreshed CT-e and an action that adds it; the callback decides whether to
        /// run that action. Only the third constructor sets it, so with the other constructors
        /// selected CT-es are never added.
        /// </summary>
        private readonly Action<ConhecimentoTransporteEletronicoDto, Action>
            _isConhecimentoTransporteEletronicoReferenciadoAnteriormente;

        /// <summary>
        /// UpdateView raises Valid and Pendencies after every add or remove, so state bound to this
        /// rule is re-evaluated when the list changes.
        /// </summary>
        [Valid(ErrorMessage = "Não existem CT-es na lista.")]
        public Lista<ConhecimentoTransporteEletronicoReferenciadoDto> ConhecimentoTransporteEletronicoReferenciados
        {
            get { return GetProperty(() => ConhecimentoTransporteEletronicoReferenciados); }
            set { SetProperty(() => ConhecimentoTransporteEletronicoReferenciados, value); }
        }

        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public DateTime DataInclusao
        {
            get { return GetProperty(() => DataInclusao); }
            set { SetProperty(() => DataInclusao, value); }
        }

        public string Placa
        {
            get { return GetProperty(() => Placa); }
            set { SetProperty(() => Placa, value); }
        }

        public DateTime DataSaida
        {
            get { return GetProperty(() => DataSaida); }
            set { SetProperty(() => DataSaida, value); }
        }

        public DateTime DataChegada
        {
            get { return GetProperty(() => DataChegada); }
            set { SetProperty(() => DataChegada, value); }
        }

        public string Motorista
        {
            get { return GetProperty(() => Motorista); }
            set { SetProperty(() => Motorista, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        /// <summary>
        /// Can-execute test for DesvincularTransportadoraCommand.
        /// </summary>
        private bool PodeDesvincularTransportadora()
        {
            return Transportadora.IsExactlyObject<PessoaDto>();
        }

        /// <summary>
        /// Uses the PessoaDtoNull object instead of null, so ObterNomeTransportadora,
        /// RemoverTransportadoraQuandoNomeApagado and TrocouTransportadora can still inspect
        /// Transportadora, then rebuilds the vehicle list for the new value.
        /// </summary>
        private void DesvincularTransportadora()
        {
            Transportadora = new PessoaDtoNull();
            TrocouTransportadora();
        }

        /// <summary>
        /// A new parameter is built on every read; it opens "PessoaListaView", sends the chosen
        /// person to SelecionouTransportadora and checks it with ValidacaoTransportadora.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> TransportadoraCommandParameter =>
            new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouTransportadora,
                ValidacaoTransportadora);

        /// <summary>
        /// Accepts a selection only when the lambda holds, and carries the message and
        /// TipoPessoaCadastro.Transportadora for the person search.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoTransportadora =>
            new ValidateParameterPessoa<PessoaDto>(
                x => x.Transportadora.IsExactlyObject<TransportadoraDto>(),
                "Selecione uma pessoa do tipo 'Transportadora'!", TipoPessoaCadastro.Transportadora);

        private void SelecionouTransportadora(PessoaDto pessoa)
        {
            Transportadora = pessoa;
            TrocouTransportadora();
        }

        public ICommand PesquisarTransportadoraCommand => new DelegateCommand<ICommand>(PesquisarTransportadora);

        /// <summary>
        /// Hands PesquisaPessoa the currently typed name, the carrier type, the selection callback
        /// and a navigation callback that executes the command the view passes in, with the same
        /// validator as the list selection.
        /// </summary>
        private async void PesquisarTransportadora(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeTransportadora, TipoPessoaCadastro.Transportadora,
                SelecionouTransportadora, parametro => { navegarCommand.Execute(parametro); }, validate: true,
                validateParameter: ValidacaoTransportadora);
        }


        /// <summary>
        /// Created here so the parameterless constructor also has a list; the DTO constructors
        /// replace it with a fresh one.
        /// </summary>
        public Lista<VeiculoDto> Veiculos { get; set; } = new Lista<VeiculoDto>();

        /// <summary>
        /// Copies only while a vehicle is selected; when the selection is cleared, Placa and the
        /// capacities keep their last values.
        /// </summary>
        private void VeiculosOnAlterouItemSelecionadoEvent(object sender, VeiculoDto veiculoDto)
        {
            if (Veiculos.PossuiItemSelecionado)
            {
                Placa = veiculoDto.Placa;
                CapacidadeKg = veiculoDto.CapacidadeKg;
                CapacidadeM3 = veiculoDto.CapacidadeM3;
                Tara = veiculoDto.Tara;
            }
        }

        /// <summary>
        /// With zero vehicles it empties the list and resets Placa to empty and the three
        /// capacities to 0. Otherwise it replaces the list and positions on the first vehicle, but
        /// does not itself write Placa or the capacities; outside ProjectedAsViewModel, only
        /// VeiculosOnAlterouItemSelecionadoEvent sets them.
        /// </summary>
        public void TrocouTransportadora()
        {
            if (Transportadora.Veiculos.ToList().Count == 0)
            {
                Veiculos.Limpar();
                Placa = string.Empty;
                CapacidadeKg = 0;
                CapacidadeM3 = 0;
                Tara = 0;
            }
            else
            {
                Veiculos.Limpar();
                Veiculos.Adicionar(Transportadora.Veiculos);
                Veiculos.PosicionarNoPrimeiro();
            }
        }

        /// <summary>
        /// Every assignment recomputes NomeTransportadora, whose own setter runs
        /// RemoverTransportadoraQuandoNomeApagado. The loop settles: assigning PessoaDtoNull yields
        /// an empty name, and the removal check then sees PessoaDtoNull and does nothing.
        /// </summary>
        public PessoaDto Transportadora
        {
            get { return GetProperty(() => Transportadora); }
            set
            {
                SetProperty(() => Transportadora, value,
                    () => { NomeTransportadora = ObterNomeTransportadora(); });
            }
        }

        /// <summary>
        /// When the user erases the name, the carrier is replaced by PessoaDtoNull. This path does
        /// not call TrocouTransportadora, so Veiculos and Placa stay as they were.
        /// </summary>
        public string NomeTransportadora
        {
            get { return GetProperty(() => NomeTransportadora); }
            set { SetProperty(() => NomeTransportadora, value, RemoverTransportadoraQuandoNomeApagado); }
        }

        /// <summary>
        /// Returns an empty string both for a null carrier and for the PessoaDtoNull placeholder,
        /// so the bound text box never receives null.
        /// </summary>
        private string ObterNomeTransportadora()
        {
            if ((!Transportadora.IsNull()) && (!Transportadora.Is<PessoaDtoNull>()))
                return Transportadora.Nome;
            else
                return string.Empty;
        }

        /// <summary>
        /// A real carrier with an empty Nome is also reset here, because its name comes back empty
        /// through the Transportadora setter.
        /// </summary>
        private void RemoverTransportadoraQuandoNomeApagado()
        {
            if (NomeTransportadora.IsNullOrEmpty() && Transportadora.IsNotNull() &&
                Transportadora.IsNot<PessoaDtoNull>())
                Transportadora = new PessoaDtoNull();
        }

        public int Tara
        {
            get { return GetProperty(() => Tara); }
            set { SetProperty(() => Tara, value); }
        }

        public int CapacidadeKg
        {
            get { return GetProperty(() => CapacidadeKg); }
            set { SetProperty(() => CapacidadeKg, value); }
        }

        public int CapacidadeM3
        {
            get { return GetProperty(() => CapacidadeM3); }
            set { SetProperty(() => CapacidadeM3, value); }
        }

        /// <summary>
        /// Leaves the callback and both commands unset.
        /// </summary>
        public RomaneioConhecimentoTransporteEletronicoViewModel()
        {
        }

        /// <summary>
        /// Sets neither the CT-e check callback nor the two commands.
        /// </summary>
        public RomaneioConhecimentoTransporteEletronicoViewModel(RomaneioConhecimentoTransporteEletronicoDto dto) :
            base(dto)
        {
            Veiculos = new Lista<VeiculoDto>();
        }

        /// <summary>
        /// The only constructor that stores the callback and creates the remove and unlink
        /// commands.
        /// </summary>
        public RomaneioConhecimentoTransporteEletronicoViewModel(RomaneioConhecimentoTransporteEletronicoDto dto,
            Action<ConhecimentoTransporteEletronicoDto, Action>
                isConhecimentoTransporteEletronicoReferenciadoAnteriormente) : base(dto)
        {
            _isConhecimentoTransporteEletronicoReferenciadoAnteriormente =
                isConhecimentoTransporteEletronicoReferenciadoAnteriormente;

            RemoverConhecimentoTransporteEletronicoCommand = new DelegateCommand<object>(
                RemoverConhecimentoTransporteEletronico,
                PodeRemoverConhecimentoTransporteEletronico);
            DesvincularTransportadoraCommand = new DelegateCommand(
                DesvincularTransportadora, PodeDesvincularTransportadora);
        }

        /// <summary>
        /// Enables removal only for a non-null referenced CT-e entry; that check is why the cast in
        /// RemoverConhecimentoTransporteEletronico can rely on the type.
        /// </summary>
        private bool PodeRemoverConhecimentoTransporteEletronico(object arg)
        {
            return arg.IsNotNull() && arg.Is<ConhecimentoTransporteEletronicoReferenciadoDto>();
        }

        /// <summary>
        /// Any dialog result other than Yes leaves the list untouched. After removal the event is
        /// raised and UpdateView runs here, while the add path runs UpdateView from
        /// OnAdicionouConhecimentoTransporteEletronicoEvent.
        /// </summary>
        private void RemoverConhecimentoTransporteEletronico(object obj)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja remover o CT-e?") !=
                MessageBoxResult.Yes)
                return;
            ConhecimentoTransporteEletronicoReferenciadoDto conhecimentoTransporteEletronicoReferenciadoDto =
                obj as ConhecimentoTransporteEletronicoReferenciadoDto;
            ConhecimentoTransporteEletronicoReferenciados.Remover(conhecimentoTransporteEletronicoReferenciadoDto);
            OnRemoveuConhecimentoTransporteEletronicoEvent(conhecimentoTransporteEletronicoReferenciadoDto);
            UpdateView();
        }


        /// <summary>
        /// Built anew on each read. The selection callback shows the loader and processes the
        /// chosen CT-es on a new thread, awaiting each one before the next, so additions keep the
        /// selection order. The finally block hides the loader even when a service call throws.
        /// </summary>
        public ISelecaoCommandParameter ConhecimentoTransporteEletronicoCommandParameter
        {
            get
            {
                SelecaoCommandParameter<IEnumerable<ConhecimentoTransporteEletronicoDto>> parametros =
                    new SelecaoCommandParameter<IEnumerable<ConhecimentoTransporteEletronicoDto>>(
                        "ConhecimentoTransporteEletronicoListaView", dtos =>
                        {
                            LoaderProcessoService.MostrarLoader("Processando...");
                            new Thread(async () =>
                            {
                                try
                                {
                                    foreach (ConhecimentoTransporteEletronicoDto dto in dtos)
                                    {
                                        // Reloads each selected CT-e through the module service
                                        // before it is checked or added, so the new entry uses the
                                        // returned DTO and not the list row.
                                        ConhecimentoTransporteEletronicoDto baseDto =
                                            await DadosSistema.GetService()
                                                .Canal<IConhecimentoTransporteEletronicoModuleService,
                                                    Task<ConhecimentoTransporteEletronicoDto>>(service =>
                                                    service.AtualizarDtoAsync(dto));

                                        // With no callback stored, the null-conditional skips the
                                        // call and nothing is added; otherwise the callback may
                                        // run the add action.
                                        _isConhecimentoTransporteEletronicoReferenciadoAnteriormente?.Invoke(baseDto,
                                            () => AdicionarConhecimentoTransporteEletronico(baseDto));
                                    }
                                }
                                finally
                                {
                                    LoaderProcessoService.EsconderLoader();
                                }
                            }).Start();
                        });
                parametros.AdicionarParametro("OcultarCheckbox", false);
                return parametros;
            }
        }

        /// <summary>
        /// Restores focus and raises change notifications for Valid and Pendencies, so
        /// validation-bound UI reflects the new list contents.
        /// </summary>
        private void UpdateView()
        {
            RecuperarFoco();
            RaisePropertyChanged(() => Valid);
            RaisePropertyChanged(() => Pendencies);
        }

        /// <summary>
        /// Called from the background thread, so all list work is marshalled through
        /// ThreadPrincipal. Duplicates are matched by Id against
        /// ConhecimentoTransporteEletronicoReferencia. For example, choosing the CT-e with Id 10 a
        /// second time shows the dialog with its Numero and adds nothing.
        /// </summary>
        private void AdicionarConhecimentoTransporteEletronico(
            ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto)
        {
            ThreadPrincipal.Executar(() =>
            {
                if (ConhecimentoTransporteEletronicoReferenciados.Existe(x =>
                    x.ConhecimentoTransporteEletronicoReferencia == conhecimentoTransporteEletronicoDto.Id))
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        $"CT-e número {conhecimentoTransporteEletronicoDto.Numero}, já foi adicionado.");
                    return;
                }

                // Serie becomes an empty string when null. The tomador fields come from the party
                // that TipoTomador selects, and Total takes ValorPrestacaoServico.
                ConhecimentoTransporteEletronicoReferenciados.Adicionar(
                    new ConhecimentoTransporteEletronicoReferenciadoDto
                    {
                        Numero = conhecimentoTransporteEletronicoDto.Numero,
                        Serie = conhecimentoTransporteEletronicoDto.Serie.ToStringEmptyWhenNull(),
                        DataHoraEmissao = conhecimentoTransporteEletronicoDto.DataHoraEmissao,
                        ConhecimentoTransporteEletronicoReferencia = conhecimentoTransporteEletronicoDto.Id,
                        NomeTomador = RetornarNomeTomador(conhecimentoTransporteEletronicoDto),
                        MunicipioTomador = RetornarMunicipioTomador(conhecimentoTransporteEletronicoDto),
                        BairroTomador = RetornarBairroTomador(conhecimentoTransporteEletronicoDto),
                        Total = conhecimentoTransporteEletronicoDto.ValorPrestacaoServico
                    });

                // Raised only when an entry was really added; the duplicate branch returns before
                // this point.
                OnAdicionouConhecimentoTransporteEletronicoEvent(conhecimentoTransporteEletronicoDto);
            });
        }

        /// <summary>
        /// Maps each named TipoTomador value to that party's Nome, and any other value falls to
        /// Tomador. For example, TipoTomador.Expedidor returns Expedidor.Nome. The chosen party
        /// must not be null.
        /// </summary>
        private string RetornarNomeTomador(ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto)
        {
            switch (conhecimentoTransporteEletronicoDto.TipoTomador)
            {
                case TipoTomador.Remetente:
                    return conhecimentoTransporteEletronicoDto.Remetente.Nome;
                case TipoTomador.Expedidor:
                    return conhecimentoTransporteEletronicoDto.Expedidor.Nome;
                case TipoTomador.Recebedor:
                    return conhecimentoTransporteEletronicoDto.Recebedor.Nome;
                case TipoTomador.Destinatario:
                    return conhecimentoTransporteEletronicoDto.Destinatario.Nome;
                default:
                    return conhecimentoTransporteEletronicoDto.Tomador.Nome;
            }
        }

        /// <summary>
        /// Same party choice as RetornarNomeTomador. When Municipio is null, the ?. chain yields
        /// null without calling ToStringEmptyWhenNull, and the ?? turns that into an empty string.
        /// EnderecoPrincipal itself must not be null.
        /// </summary>
        private string RetornarMunicipioTomador(ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto)
        {
            switch (conhecimentoTransporteEletronicoDto.TipoTomador)
            {
                case TipoTomador.Remetente:
                    return conhecimentoTransporteEletronicoDto.Remetente.EnderecoPrincipal.Municipio?.Nome
                               .ToStringEmptyWhenNull() ?? string.Empty;
                case TipoTomador.Expedidor:
                    return conhecimentoTransporteEletronicoDto.Expedidor.EnderecoPrincipal.Municipio?.Nome
                               .ToStringEmptyWhenNull() ?? string.Empty;
                case TipoTomador.Recebedor:
                    return conhecimentoTransporteEletronicoDto.Recebedor.EnderecoPrincipal.Municipio?.Nome
                               .ToStringEmptyWhenNull() ?? string.Empty;
                case TipoTomador.Destinatario:
                    return conhecimentoTransporteEletronicoDto.Destinatario.EnderecoPrincipal.Municipio?.Nome
                               .ToStringEmptyWhenNull() ?? string.Empty;
                default:
                    return conhecimentoTransporteEletronicoDto.Tomador.EnderecoPrincipal.Municipio?.Nome
                               .ToStringEmptyWhenNull() ?? string.Empty;
            }
        }

        /// <summary>
        /// Bairro has no ?., so ToStringEmptyWhenNull receives it directly, and the ?? still covers
        /// a null result. The chosen party and its EnderecoPrincipal must not be null.
        /// </summary>
        private string RetornarBairroTomador(ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronicoDto)
        {
            switch (conhecimentoTransporteEletronicoDto.TipoTomador)
            {
                case TipoTomador.Remetente:
                    return conhecimentoTransporteEletronicoDto.Remetente.EnderecoPrincipal.Bairro
                               .ToStringEmptyWhenNull() ?? string.Empty;
                case TipoTomador.Expedidor:
                    return conhecimentoTransporteEletronicoDto.Expedidor.EnderecoPrincipal.Bairro
                               .ToStringEmptyWhenNull() ?? string.Empty;
                case TipoTomador.Recebedor:
                    return conhecimentoTransporteEletronicoDto.Recebedor.EnderecoPrincipal.Bairro
                               .ToStringEmptyWhenNull() ?? string.Empty;
                case TipoTomador.Destinatario:
                    return conhecimentoTransporteEletronicoDto.Destinatario.EnderecoPrincipal.Bairro
                               .ToStringEmptyWhenNull() ?? string.Empty;
                default:
                    return conhecimentoTransporteEletronicoDto.Tomador.EnderecoPrincipal.Bairro.ToStringEmptyWhenNull()
                               ?? string.Empty;
            }
        }

        /// <summary>
        /// Takes a fresh list filled from the DTO, so removing entries here does not touch the
        /// DTO's collection until AtualizarDto. Dto.Placa must not be null because of ToUpper.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ConhecimentoTransporteEletronicoReferenciados = new Lista<ConhecimentoTransporteEletronicoReferenciadoDto>();
            ConhecimentoTransporteEletronicoReferenciados.Adicionar(Dto.ConhecimentoTransporteEletronicoReferenciados);

            Numero = Dto.Numero;
            DataInclusao = Dto.DataInclusao;
            Observacao = Dto.Observacao;
            Motorista = Dto.Motorista;
            Placa = Dto.Placa.ToUpper();
            DataChegada = Dto.DataChegada;
            DataSaida = Dto.DataSaida;
            // Assigning through the property also fills NomeTransportadora. TrocouTransportadora
            // is not called, so the saved Placa and capacities below are kept rather than reset.
            Transportadora = Dto.Transportadora;

            Tara = Dto.Tara;
            CapacidadeKg = Dto.CapacidadeKg;
            CapacidadeM3 = Dto.CapacidadeM3;

            // Positions on the vehicle whose plate equals Dto.Placa as stored, not the upper-cased
            // copy. The handler is attached only afterwards, so this first positioning cannot
            // overwrite the saved plate and capacities.
            Veiculos.Adicionar(Transportadora.Veiculos);
            Veiculos.Posicionar(x => x.Placa.Equals(Dto.Placa));
            Veiculos.AlterouItemSelecionadoEvent += VeiculosOnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// A DTO of any other type is left unchanged. The cast variable is what goes to the base,
        /// so the base update runs on the same object.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            RomaneioConhecimentoTransporteEletronicoDto romaneioConhecimentoTransporteEletronicoDto = dto as
                RomaneioConhecimentoTransporteEletronicoDto;

            if (romaneioConhecimentoTransporteEletronicoDto.IsNull())
                return;

            romaneioConhecimentoTransporteEletronicoDto.Numero = Numero;
            romaneioConhecimentoTransporteEletronicoDto.Observacao = Observacao;
            romaneioConhecimentoTransporteEletronicoDto.ConhecimentoTransporteEletronicoReferenciados =
                ConhecimentoTransporteEletronicoReferenciados.Itens;
            romaneioConhecimentoTransporteEletronicoDto.Motorista = Motorista;
            romaneioConhecimentoTransporteEletronicoDto.Placa = Placa;
            romaneioConhecimentoTransporteEletronicoDto.DataChegada = DataChegada;
            romaneioConhecimentoTransporteEletronicoDto.DataSaida = DataSaida;
            romaneioConhecimentoTransporteEletronicoDto.Transportadora = Transportadora;

            romaneioConhecimentoTransporteEletronicoDto.Tara = Tara;
            romaneioConhecimentoTransporteEletronicoDto.CapacidadeKg = CapacidadeKg;
            romaneioConhecimentoTransporteEletronicoDto.CapacidadeM3 = CapacidadeM3;

            base.AtualizarDto(ref romaneioConhecimentoTransporteEletronicoDto);
        }

        public string ToTituloLista()
        {
            return ("Romaneios de CT-e");
        }

        public string ToTituloFicha()
        {
            return ("Romaneio de CT-e");
        }

        /// <summary>
        /// Built from Dto, not from the view model's current properties.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new RomaneioConhecimentoTransporteEletronicoFormulario(Dto);
        }

        /// <summary>
        /// Both commands are assigned only by the constructor that takes the callback.
        /// </summary>
        public ICommand<object> RemoverConhecimentoTransporteEletronicoCommand { get; set; }
        public ICommand DesvincularTransportadoraCommand { get; set; }

        public event EventHandler<ConhecimentoTransporteEletronicoReferenciadoDto>
            RemoveuConhecimentoTransporteEletronicoReferenciadoEvent;

        public event EventHandler<ConhecimentoTransporteEletronicoDto> AdicionouConhecimentoTransporteEletronicoEvent;

        /// <summary>
        /// UpdateView runs after subscribers are notified, so they see the new entry before
        /// validation is refreshed.
        /// </summary>
        protected virtual void OnAdicionouConhecimentoTransporteEletronicoEvent(ConhecimentoTransporteEletronicoDto e)
        {
            AdicionouConhecimentoTransporteEletronicoEvent?.Invoke(this, e);
            UpdateView();
        }

        /// <summary>
        /// No UpdateView here; RemoverConhecimentoTransporteEletronico calls it after raising this
        /// event.
        /// </summary>
        protected virtual void OnRemoveuConhecimentoTransporteEletronicoEvent(
            ConhecimentoTransporteEletronicoReferenciadoDto e)
        {
            RemoveuConhecimentoTransporteEletronicoReferenciadoEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Detaches the selection handler attached in ProjectedAsViewModel, so the Veiculos list no
        /// longer calls back into this instance.
        /// </summary>
        public override void Dispose()
        {
            Veiculos.AlterouItemSelecionadoEvent -= VeiculosOnAlterouItemSelecionadoEvent;
        }
    }
}
