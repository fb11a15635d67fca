/*
 * Builds and reprices the list of hourly or daily price entries on a lodging record panel, and
 * finds the room group's price periods that overlap the stay. Each entry's price comes from the
 * currently selected price period, chosen by guest count. The code reads the stay dates,
 * QuantidadeHospedes and PeriodoPrecos, and writes DiariasViewModel. When the selected period
 * changes, the entries already in the list are repriced in place. It also opens the lock control
 * side panel and resets fields and event subscriptions on unload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Models.Enum.Modulos.Caixa;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Enum;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.IoC;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Modulo.Hospedagens.Resources;
using MelriRa.Domain.Main.ValueObjects;
using Otus.Modulo.Hospedagens.Services;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public partial class PainelFichaHospedagem : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Appends one entry per hour, starting at the stay's start time; it adds to
        /// DiariasViewModel without clearing it first.
        /// </summary>
        public void PreencherPrecoHora()
        {
            var quantasHoras =
                HelperDate.QuantasHorasEntreDatasArredondado(DataInicialHospedagem, DataFinalHospedagem);

            // If the helper reports zero hours, one entry is still created, so a stay never has an
            // empty price list.
            var numeroHoras = quantasHoras.Equals(0) ? 1 : quantasHoras;

            for (var i = 0; i < numeroHoras; i++)
            {
                var dataHora = DataInicialHospedagem.AddHours(i);

                // Price rule: with zero or fewer guests, the first tier's price is used; if some
                // tier's guest count equals QuantidadeHospedes, that tier's price is used;
                // otherwise the last tier's price is used. A null anywhere in the chain gives
                // zero. Example: tiers for 1, 2 and 3 guests with 5 guests picks the 3-guest tier,
                // because it is last in list order.
                var dataPeriodoPreco = new PeriodoPrecoHospedagemDto
                {
                    Data = dataHora,
                    Valor = QuantidadeHospedes <= 0
                        ? PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.FirstOrDefault()
                            ?.PrecoPeriodo ?? decimal.Zero
                        : PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.Select(x => x.QuantidadeHospede)
                              .Contains(QuantidadeHospedes) == true
                            ? PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.FirstOrDefault(x =>
                                  x.QuantidadeHospede.Equals(QuantidadeHospedes))?.PrecoPeriodo ?? decimal.Zero
                            : PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.LastOrDefault()
                                      ?.PrecoPeriodo ??
                              decimal.Zero
                };

                DiariasViewModel.Adicionar(ObterDiariasViewModel(dataPeriodoPreco));
            }
        }

        /// <summary>
        /// Daily version: counts days between the date parts only, then adds one entry per day,
        /// each keeping the start time of day.
        /// </summary>
        public void PreencherPrecoDias()
        {
            var quantosDias = HelperDate.QuantosDiasEntreDatas(DataFinalHospedagem.Date, DataInicialHospedagem.Date);
            // Despite its name, this holds a day count; a stay that starts and ends on the same
            // date yields one entry.
            var numeroHoras = quantosDias.Equals(0) ? 1 : quantosDias;

            for (var i = 0; i < numeroHoras; i++)
            {
                var dataDia = DataInicialHospedagem.AddDays(i);

                var dataPeriodoPreco = new PeriodoPrecoHospedagemDto
                {
                    Data = dataDia,
                    Valor = QuantidadeHospedes <= 0
                        ? PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.FirstOrDefault()
                            ?.PrecoPeriodo ?? decimal.Zero
                        : PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.Select(x => x.QuantidadeHospede)
                              .Contains(QuantidadeHospedes) == true
                            ? PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.FirstOrDefault(x =>
                                  x.QuantidadeHospede.Equals(QuantidadeHospedes))?.PrecoPeriodo ?? decimal.Zero
                            : PeriodoPrecos?.ItemSelecionado?.PrecoPorQuantidadeHospede?.LastOrDefault()?.PrecoPeriodo ??
                              decimal.Zero
                };

                DiariasViewModel.Adicionar(ObterDiariasViewModel(dataPeriodoPreco));
            }
        }

        /// <summary>
        /// Replaces each generated entry with a saved entry for the same slot, so previously stored
        /// prices survive regeneration. Generated entries with no saved match stay as they are.
        /// Saved entries with no generated counterpart are dropped. An empty saved list leaves the
        /// list untouched.
        /// </summary>
        private void ManterDiariasSalvas(IList<PeriodoPrecoHospedagemViewModel> diariasSalvas)
        {
            if (!diariasSalvas.Any())
            {
                return;
            }

            var diarias = DiariasViewModel.Itens
                .Select(diaria => diariasSalvas.FirstOrDefault(salva => MesmaDataDiaria(salva, diaria)) ?? diaria)
                .ToList();

            // Clearing then re-adding the whole list, rather than editing in place, makes the
            // collection publish the replacement.
            DiariasViewModel.Limpar();
            DiariasViewModel.Adicionar(diarias);
        }

        /// <summary>
        /// Entries match on calendar date. When hourly pricing is configured, the hour must also
        /// match. Example: saved 14:00 and new 15:00 on the same day match in daily mode but not in
        /// hourly mode.
        /// </summary>
        private bool MesmaDataDiaria(PeriodoPrecoHospedagemViewModel diariaSalva, PeriodoPrecoHospedagemViewModel diariaNova)
        {
            if (!diariaSalva.PeriodoPreco.Data.Date.Equals(diariaNova.PeriodoPreco.Data.Date))
            {
                return false;
            }

            return !ConfiguracaoDto.Geral.CalcularPrecoPorHoraHospedagem.Valor ||
                   diariaSalva.PeriodoPreco.Data.Hour.Equals(diariaNova.PeriodoPreco.Data.Hour);
        }

        /// <summary>
        /// Runs when the selected price period changes. It overwrites Valor on every existing entry
        /// with the same guest-count rule, using the newly selected period passed in the event
        /// rather than PeriodoPrecos.
        /// </summary>
        private void PeriodoPrecosOnAlterouItemSelecionadoEvent(object sender,
            PeriodoPrecoQuartoDto periodoPrecoQuartoDto)
        {
            var diarias = new Lista<PeriodoPrecoHospedagemViewModel>();
            foreach (var diaria in DiariasViewModel.Itens)
            {
                var periodo = diaria.PeriodoPreco;

                periodo.Valor = QuantidadeHospedes <= 0
                    ? periodoPrecoQuartoDto?.PrecoPorQuantidadeHospede?.FirstOrDefault()?.PrecoPeriodo ??
                      decimal.Zero
                    : periodoPrecoQuartoDto?.PrecoPorQuantidadeHospede?.Select(x =>
                          x.QuantidadeHospede).Contains(QuantidadeHospedes) == true
                        ? periodoPrecoQuartoDto?.PrecoPorQuantidadeHospede?.FirstOrDefault(x =>
                              x.QuantidadeHospede.Equals(QuantidadeHospedes))?.PrecoPeriodo ?? decimal.Zero
                        : periodoPrecoQuartoDto?.PrecoPorQuantidadeHospede?.LastOrDefault()?.PrecoPeriodo ?? 0;

                diarias.Adicionar(diaria);
            }

            // The entries were changed in place, so the list is rebuilt to push the new values to
            // anything bound to it.
            DiariasViewModel.Limpar();
            DiariasViewModel.Adicionar(diarias.Itens);
        }

        /// <summary>
        /// Loads the room group of the first selected free room, using id 0 when none is selected,
        /// and waits synchronously for the service result.
        /// </summary>
        public IEnumerable<PeriodoPrecoQuartoDto> ObterPeriodoPrecoAgrupamentoQuarto()
        {
            var agrupamentoQuarto = _service.Canal<IAgrupamentoQuartoModuleService, Task<AgrupamentoQuartoDto>>(x =>
                x.ObterAgrupamentoQuartoEspecifico(QuartosLivres.FirstOrDefault(y => y.IsSelecionado)?.Value ?? 0)).Result;

            // Keeps the price periods whose validity overlaps the stay in any of the listed ways.
            // Example: a stay from the 10th to the 12th keeps a period valid from the 11th to the
            // 20th.
            var periodoPrecoSelecionado = agrupamentoQuarto?.PeriodosPrecos.Where(x =>
                (x.DataHoraVigenciaInicial < DataInicialHospedagem &&
                DataFinalHospedagem < x.DataHoraVigenciaFinal) ||
                (x.DataHoraVigenciaInicial < DataFinalHospedagem && DataFinalHospedagem <= x.DataHoraVigenciaFinal) ||
                (DataInicialHospedagem < x.DataHoraVigenciaInicial && DataFinalHospedagem > x.DataHoraVigenciaFinal) ||
                (x.DataHoraVigenciaInicial < DataFinalHospedagem && DataInicialHospedagem < x.DataHoraVigenciaFinal));

            // If no period overlaps, all of the group's periods are returned. If the group itself
            // is null, the result is null.
            return periodoPrecoSelecionado == null || !periodoPrecoSelecionado.Any()
                ? agrupamentoQuarto?.PeriodosPrecos
                : periodoPrecoSelecionado;
        }

        /// <summary>
        /// The lock control is available only when a lock password is configured.
        /// </summary>
        public bool PodeAbrirControleFechadura()
        {
            return !HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.SenhaControleFechaduras.Valor);
        }

        public void AbrirControleFechadura()
        {
            // The DTO is refreshed first so the lock panel receives the current edits, not stale
            // data.
            AtualizarHospedagemDto();
            _seletorDireito.Get<PainelDireitoFechadura>().Preencher(HospedagemDto);
            _seletorDireito.Selecionar<PainelDireitoFechadura>();
        }

        /// <summary>
        /// Returns the right-side selector through all of its open panels.
        /// </summary>
        public void FecharMethod()
        {
            _seletorDireito.VoltarTudo();
        }

        #region UnityPainel

        public void Load()
        {
        }

        /// <summary>
        /// Clears the guest, search and focus fields. It then detaches handlers before disposing
        /// the lists, so disposed collections no longer call back into this panel.
        /// </summary>
        public void UnLoad()
        {
            Cliente = new PessoaDtoNull();
            NomeHospede = string.Empty;
            DocumentoHospede = string.Empty;
            ComandaHospede = 0;
            InformacaoPesquisa = string.Empty;
            FocoNumeroQuarto = false;
            FocoPessoa = false;

            // Item change notifications from free rooms stop reaching ItemPropertyChanged after
            // this.
            QuartosLivres?.ForEach(x => { x.PropertyChanged -= ItemPropertyChanged; });
            PeriodoPrecos?.Dispose();
            // The handler is removed before Deficiencias is disposed.
            Deficiencias.AlterouItemSelecionadoEvent -= DeficienciaOnAlterouItemSelecionadoEvent;
            Generos.Dispose();
            Racas.Dispose();
            Deficiencias.Dispose();
            OpcoesDeficiencias.Dispose();
        }
        #endregion

        #region IDock

        public string Titulo
        {
            get => GetProperty<string>(() => Titulo);
            set => SetProperty(() => Titulo, value);
        }

        /// <summary>
        /// This panel never blocks navigating back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand F7Command { get; set; }

        public ICommand F9Command { get; set; }

        public ICommand FecharCommand { get; set; }

        public ICommand AdicionarComandaCommand { get; set; }

        public ICommand AdicionarClienteNaoCadastradoCommand { get; set; }

        public ICommand CarregarImagemCommand { get; set; }

        public ICommand CarregarArquivoCommand { get; set; }

        public ICommand<ImagemViewModel> RemoverImagemCommand { get; set; }

        public ICommand<ArquivoViewModel> RemoverArquivoCommand { get; set; }

        public ICommand AbrirAnexoImagemCommand { get; set; }

        public ICommand AbrirAnexoArquivoCommand { get; set; }

        public ICommand VerificarDisponibilidadeDatasCommand { get; set; }

        public ICommand PesquisarProdutoServicoCommand { get; set; }

        public ICommand PesquisarPessoaCommand { get; set; }

        public ICommand ControleFechaduraCommand { get; set; }

        public DelegateCommand RemoverNacionalidadeCommand { get; set; }

        public DelegateCommand RemoverClienteCommand { get; set; }

        #endregion
    }
}
