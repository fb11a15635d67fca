/*
 * Checks which rooms can be booked for the chosen dates and rebuilds the room and daily-rate
 * selection in the lodging form. For a saved lodging it only queries the service and puts back the
 * stored dates if the lodging clashes with another booking. For a new one it takes ids from the
 * left room panel, removes those the service reports as reserved, and lists what remains as
 * selectable rooms. Whatever path is taken, the finally block resets the rate list, preselects a
 * room, refills prices and hides the loader.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pagar;
using MelriRa.Application.Main.Dto.Cadastros.Quartos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Entities.CadastrosEntities.Hospedagens;
using MelriRa.Domain.Main.Entities.CadastrosEntities.Pessoas;
using MelriRa.Infrastructure.Crosscutting.LeitorCartao;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Model.Pagar;
using MelriRa.Infrastructure.Crosscutting.Model.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Model.Quarto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Hospedagens;
using Otus.Infraestrutura.Models.HospedagensAgendamento;
using Otus.Infraestrutura.Models.Pagamentos.Dinheiro;
using Otus.Modulo.Hospedagens.ViewModels.Shell;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public partial class PainelFichaHospedagem : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// The loader shown first is only hidden in the finally block, which also runs after both
        /// early returns and after an exception.
        /// </summary>
        public async Task VerificaDisponibilidade()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Verificando disponibilidades...");
                // A saved lodging keeps its room, so only a clash for its own Id is checked, not
                // the free-room list.
                if (!HospedagemDto.IsTransient())
                {
                    var disponiveis = await _service.Canal((IHospedagemModuleService s) => s.BuscarDisponibilidade(DataInicialHospedagem, DataFinalHospedagem));
                    // Entries with Situacao 6 or 7 are ignored, so only the other entries count as
                    // a clash.
                    if (disponiveis.Where(p => p.Situacao != 6 && p.Situacao != 7).Any(p => p.Id == HospedagemDto.Id))
                    {
                        DialogoFactory.MostrarDialogoConfirma("O quarto ja possui uma reserva para o período.", false, HorizontalAlignment.Center);
                        // Putting back the stored dates undoes the user's change when the period
                        // clashes.
                        DataInicialHospedagem = HospedagemDto.DataInicialHospedagem;
                        DataFinalHospedagem = HospedagemDto.DataFinalHospedagem;
                    }

                    return;
                }

                var quartosReservados = await _service.Canal((IHospedagemModuleService s) => s.VerificaDisponibilidadeListaEmMemoria(DataInicialHospedagem, DataFinalHospedagem));

                // Ids are taken from every group with at least one entry, both the entries' own
                // Ids and their Hospedagens' Ids; Except drops duplicates as well as the reserved
                // ids.
                var excetIdsQuartosNaoSelecionados = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AgrupamentosQuartos.Itens
                    .Where(c => c.FichaHospedagemDtoLista.Count > 0)
                    .SelectMany(x => x.FichaHospedagemDtoLista.Select(y => y.Id))
                    .Concat(_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AgrupamentosQuartos.Itens
                        .Where(x => x.FichaHospedagemDtoLista.Count > 0)
                        .SelectMany(x => x.FichaHospedagemDtoLista.SelectMany(y => y.Hospedagens.Select(e => e.Id))))
                    .Except(quartosReservados.Select(a => a.Id));

                if (!excetIdsQuartosNaoSelecionados.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma($"Não existem quartos disponíveis para o período!", false, HorizontalAlignment.Center);
                    DiariasViewModel?.Limpar();
                    QuartosLivres?.Clear();
                    return;
                }

                QuartosLivres = new ObservableCollection<QuartoDisponivel>();
                foreach (var quartoLivreViewModel in excetIdsQuartosNaoSelecionados)
                {
                    // Each remaining id is matched to a group by Id so that its Descricao can be
                    // added to the label, e.g. "12 " followed by the description.
                    var agrupamentoQuartodto = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AgrupamentosQuartos.Itens.FirstOrDefault(agrupamentoQuartodto1 => agrupamentoQuartodto1.Id == quartoLivreViewModel);
                    var quarto = new QuartoDisponivel($"{quartoLivreViewModel} {agrupamentoQuartodto.Descricao}", quartoLivreViewModel, false);
                    // The handler lets a change on an item, such as its selection, reach this
                    // form.
                    quarto.PropertyChanged += ItemPropertyChanged;
                    QuartosLivres.Add(quarto);
                }

                // Only a start date after the current moment changes the status, to the entry with
                // Codigo 2.
                if (DataInicialHospedagem > DateTime.Now)
                {
                    SituacaoHospedagem.Posicionar(x => x.Codigo.Equals(2));
                }

                FocoQuantidadeHospede = false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                // The saved rates are copied before Limpar empties the list, so they can be
                // restored afterwards; a new lodging has none to keep.
                var diariasSalvas = HospedagemDto.IsTransient() ? new List<PeriodoPrecoHospedagemViewModel>() : DiariasViewModel.Itens.ToList();
                DiariasViewModel.Limpar();
                QuartosLivres.ForEach(p => p.SetarSelecionado(false));
                QuartosLivres?.FirstOrDefault()?.SetarSelecionado(true);
                // With only one room listed, the selection change is triggered here, since the
                // user has no other room to pick.
                if (QuartosLivres.Count.Equals(1))
                {
                    AlterouQuartoSelecionado();
                }

                PreencherPrecos();
                ManterDiariasSalvas(diariasSalvas);
                ExibirSelecionarQuartoPreco = true;
                FocoNumeroQuarto = true;
                // Hiding the loader is sent to the main thread because this method resumes after
                // awaits.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }
    }
}
