/*
 * A right-hand panel view model for putting a room into a maintenance status, or editing an
 * existing one, over a date range with a note. Preencher (new record) or PreencherQuarto (existing
 * record) must run first to set Hospedagem and the status choices. F7Command saves through the
 * hospedagem service: it adds the record when it is transient and updates it otherwise, appends a
 * history entry, refreshes the left panel and goes back on the right selector.
 * VerificarDisponibilidade checks the room's other bookings for overlap using VerificarPeriodos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class PainelDireitoManutencao : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Right-side selector; going back on it closes this panel.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Left-side selector whose list or map panel is refreshed after a save.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly IWService _service;

        public PainelDireitoManutencao(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _service = DadosSistema.GetService();


            FecharCommand = new DelegateCommand(FecharMethod);
            VerificarDisponibilidadeCommand = new AsyncCommand(VerificarDisponibilidade);
            // The can-execute delegate returns true, so the command stays enabled whatever the
            // panel's state.
            F7Command = new AsyncCommand(SetarQuartoParaManutencao, () => true);
            // Preencher does not touch the dates, so a new record starts with the values set here
            // or by UnLoad.
            DataInicial = DateTime.Now;
            DataFinal = DateTime.Now;
        }

        public HospedagemDto Hospedagem
        {
            get { return GetProperty(() => Hospedagem); }
            set { SetProperty(() => Hospedagem, value); }
        }

        public Lista<SituacaoQuarto> SituacaoHospedagem
        {
            get { return GetProperty(() => SituacaoHospedagem); }
            set { SetProperty(() => SituacaoHospedagem, value); }
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        /// <summary>
        /// True when there is no first history entry, or when that entry's new status code differs
        /// from the one looked up with code 3. Dates are editable only when the two codes match.
        /// </summary>
        public bool NaoPodeAlterarDatas
        {
            get
            {
                var codigoSituacao =
                    Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo;
                var situacaoCodigo = SituacoesQuartos.ObterPorCodigo(3).Codigo;

                return codigoSituacao == null || codigoSituacao != situacaoCodigo;
            }
        }

        public ICommand FecharCommand { get; set; }
        public ICommand VerificarDisponibilidadeCommand { get; set; }
        public ICommand F7Command { get; }

        public async Task SetarQuartoParaManutencao()
        {
            // A transient record has not been stored yet, so it is added with defaults. Otherwise
            // the existing record is updated.
            if (Hospedagem.IsTransient())
            {
                var listaHistoricoNova = new Lista<HistoricoHospedagemDto>();

                // The existing history is copied first, so the new entry lands after it in order.
                listaHistoricoNova.Adicionar(Hospedagem.HistoricoHospedagem);
                listaHistoricoNova.Adicionar(new HistoricoHospedagemDto
                {
                    DataHora = DateTime.Now,
                    Usuario = $@"{DadosSistema.NomeUsuario}",
                    Titulo = "Alteração de status",
                    NovaSituacaoQuarto = new SituacaoHospedagemDto
                    {
                        Codigo = SituacaoHospedagem.ItemSelecionado.Codigo,
                        Descricao = SituacaoHospedagem.ItemSelecionado.Descricao,
                        Cor = SituacaoHospedagem.ItemSelecionado.Cor
                    },
                    SituacaoAntiga = Hospedagem.SituacaoHospedagem.Descricao,
                    IsCheckOut = false
                });

                Hospedagem.HistoricoHospedagem = listaHistoricoNova.Itens;
                // Only the status code is overwritten. SituacaoAntiga above was read before this
                // line and keeps the previous description.
                Hospedagem.SituacaoHospedagem.Codigo = SituacaoHospedagem.ItemSelecionado.Codigo;
                Hospedagem.DataInicialHospedagem = DataInicial;
                Hospedagem.DataFinalHospedagem = DataFinal;
                Hospedagem.MotivoManutencao = Observacao;

                // Waits synchronously on the task's Result to get the room grouping for this room.
                // Its Id becomes AgrupamentoReferencia.
                var agrupamentoReferencia =
                    _service.Canal<IAgrupamentoQuartoModuleService, Task<AgrupamentoQuartoDto>>(x =>
                        x.ObterAgrupamentoQuartoEspecifico(Hospedagem.Quarto)).Result;


                Hospedagem.AgrupamentoReferencia = agrupamentoReferencia.Id;
                // A new maintenance record gets empty price, item and guest lists and a fixed
                // occupancy of one adult, no children and all three meals.
                Hospedagem.ValoresDiaria = new List<PeriodoPrecoHospedagemDto>();
                Hospedagem.Itens = new List<ItemMesaContaDto>();
                Hospedagem.Adultos = 1;
                Hospedagem.Criancas = 0;
                Hospedagem.Cafe = true;
                Hospedagem.Almoco = true;
                Hospedagem.Janta = true;
                Hospedagem.Hospedes = new List<ClienteComandaDto>();


                // Replaces Hospedagem with the record the service returns, so the left-panel
                // refresh works with the stored version.
                Hospedagem = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AdicionarHospedagem(Hospedagem));
                AtualizarPainelEsquerdo();
            }
            else
            {
                var historicoEditado = new Lista<HistoricoHospedagemDto>();

                historicoEditado.Adicionar(Hospedagem.HistoricoHospedagem);
                // The title is computed after the old history was copied, so LastOrDefault sees
                // the previous last entry. If its status description contains "Manutenção" the
                // title is "Editado", otherwise "Alteração de status".
                historicoEditado.Adicionar(new HistoricoHospedagemDto
                {
                    DataHora = DateTime.Now,
                    Usuario = $@"{DadosSistema.NomeUsuario}",
                    Titulo = historicoEditado.Itens.LastOrDefault().NovaSituacaoQuarto.Descricao.Contains("Manutenção") ? "Editado" : "Alteração de status",
                    NovaSituacaoQuarto = new SituacaoHospedagemDto
                    {
                        Codigo = SituacaoHospedagem.ItemSelecionado.Codigo,
                        Descricao = SituacaoHospedagem.ItemSelecionado.Descricao,
                        Cor = SituacaoHospedagem.ItemSelecionado.Cor
                    },
                    SituacaoAntiga = Hospedagem.SituacaoHospedagem.Descricao,
                    IsCheckOut = false
                });

                Hospedagem.DataInicialHospedagem = DataInicial;
                Hospedagem.DataFinalHospedagem = DataFinal;
                Hospedagem.HistoricoHospedagem = historicoEditado.Itens;
                Hospedagem.MotivoManutencao = Observacao;
                // Set after the history entry is built so SituacaoAntiga still reflects the prior
                // description. Only Codigo changes here.
                Hospedagem.SituacaoHospedagem.Codigo = SituacaoHospedagem.ItemSelecionado.Codigo;

                Hospedagem = await _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(service => service.AtualizarHospedagem(Hospedagem));
                AtualizarPainelEsquerdo();
            }
        }

        /// <summary>
        /// Loads every booking for the room, skips the one with this record's Id, and tests each
        /// remaining booking against the chosen dates.
        /// </summary>
        public async Task VerificarDisponibilidade()
        {
            var hospedagens =
                await _service.Canal<IHospedagemModuleService, Task<IEnumerable<HospedagemDto>>>(
                    x => x.ObterReservasPorNumeroQuarto(Hospedagem.Quarto));

            var reservaEncontrada =
                hospedagens.Where(x => x.Id != Hospedagem.Id)
                    .Any(x =>
                        VerificarPeriodos(x.DataInicialHospedagem, x.DataFinalHospedagem,
                            DataInicial, DataFinal));

            if (reservaEncontrada)
            {
                DialogoFactory.MostrarDialogoConfirma("O quarto ja possui uma reserva para o período.", false, HorizontalAlignment.Center);
                // On a conflict, the chosen dates are reset to the ones stored on Hospedagem.
                DataInicial = Hospedagem.DataInicialHospedagem;
                DataFinal = Hospedagem.DataFinalHospedagem;
                return;
            }

            DialogoFactory.MostrarDialogoConfirma("Quarto livre!", false, HorizontalAlignment.Center);
        }

        /// <summary>
        /// Returns true when the new period overlaps the stored one. The last condition alone
        /// matches any strict overlap, and the second also catches periods that share an end.
        /// Example: stored 10–15 and new 15–18 gives false on every test, so touching periods are
        /// allowed. New 12–14 gives true on the fourth test. Identical 10–15 periods give true on
        /// the second test, through 15 &lt;= 15.
        /// </summary>
        public static bool VerificarPeriodos(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada,
                                             DateTime dataInicialNova,
                                             DateTime dataFinalNova)
        {
            if (
                (dataInicialCadastrada < dataInicialNova && dataInicialNova < dataFinalCadastrada)
                ||
                (dataInicialCadastrada < dataFinalNova && dataFinalNova <= dataFinalCadastrada)
                ||
                (dataInicialNova < dataInicialCadastrada && dataFinalNova > dataFinalCadastrada)
                ||
                (dataInicialCadastrada < dataFinalNova && dataInicialNova < dataFinalCadastrada)
                )
            {
                return true;
            }

            return false;
        }

        #region Comandos

        /// <summary>
        /// Closes the panel without saving anything.
        /// </summary>
        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// The list panel's search always runs with argument 1. When the map panel is the current
        /// left panel, it is also updated with the saved Hospedagem.
        /// </summary>
        public void AtualizarPainelEsquerdo()
        {
            try
            {
                if (_seletorEsquerdo.Painel.Is<PainelEsquerdoMapaQuartos>())
                {
                    _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
                    _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().Atualizar(Hospedagem);
                }
                else
                {
                    _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
                }
            }
            finally
            {
                // Runs even if a refresh throws, so the right panel still closes. The exception
                // then continues to the caller.
                _seletorDireito.Voltar();
            }
        }

        #endregion Comandos

        #region Metodos IPainel

        /// <summary>
        /// Prepares a transient record holding only the room number. The status list offers the
        /// entries for codes 8 and 10, with the first one selected.
        /// </summary>
        public void Preencher(int quarto)
        {
            Hospedagem = new HospedagemDto { Quarto = quarto };
            Titulo = $"Colocar quarto {quarto} em manutenção";

            SituacaoHospedagem = new Lista<SituacaoQuarto>();
            SituacaoHospedagem.Adicionar(SituacoesQuartos.ObterPorCodigo(8));
            SituacaoHospedagem.Adicionar(SituacoesQuartos.ObterPorCodigo(10));
            SituacaoHospedagem.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Loads an existing record's dates and note into the editable fields. The selection is
        /// positioned on the list entry whose code matches the record's current status.
        /// </summary>
        public void PreencherQuarto(HospedagemDto hospedagem)
        {
            Hospedagem = hospedagem;
            DataInicial = hospedagem.DataInicialHospedagem;
            DataFinal = hospedagem.DataFinalHospedagem;
            Observacao = hospedagem.MotivoManutencao;

            Titulo = $"Colocar quarto {hospedagem.Quarto} em manutenção";

            SituacaoHospedagem = new Lista<SituacaoQuarto>();
            SituacaoHospedagem.Adicionar(SituacoesQuartos.ObterPorCodigo(8));
            SituacaoHospedagem.Adicionar(SituacoesQuartos.ObterPorCodigo(10));
            // If the record's code is neither 8 nor 10, the selection is left to whatever
            // Posicionar does when nothing matches.
            SituacaoHospedagem.Posicionar(x => x.Codigo.Equals(hospedagem.SituacaoHospedagem.Codigo));
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public void Load()
        {
        }

        /// <summary>
        /// Clears the editable fields so the next Preencher or PreencherQuarto call starts from the
        /// current time and an empty note.
        /// </summary>
        public void UnLoad()
        {
            DataInicial = DateTime.Now;
            DataFinal = DateTime.Now;
            Observacao = string.Empty;
        }

        /// <summary>
        /// This panel never blocks navigating back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        #endregion Metodos IPainel
    }
}
