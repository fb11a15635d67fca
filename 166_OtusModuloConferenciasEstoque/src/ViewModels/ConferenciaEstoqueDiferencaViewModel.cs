/*
 * Compares counted stock with system stock for each item of a stock check and splits the items
 * into ItensFaltando, where the counted quantity is higher than the system's, and ItensSobrando,
 * where the system holds more. SetarItens drives this: it runs the normal, serial, grade and lot
 * calculators on each item, writes the differences back onto the item DTO and fills both lists.
 * The entry-note commands raise AbrirMovimentacao with ItensFaltando, and the exit and manual-note
 * commands with ItensSobrando. The adjust commands send each listed item's counted quantity to the
 * product service.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using NClone;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.ConferenciasEstoque.ViewModels
{
    public class ConferenciaEstoqueDiferencaViewModel : ViewModelDtoBase<ConferenciaEstoqueDto>, IAbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Raised by every note-generating command; a subscriber receives the direction flag, the
        /// item list and the movement type to open.
        /// </summary>
        public event EventHandler<AbrirMovimentacaoEvent> AbrirMovimentacao;

        /// <summary>
        /// Items whose counted stock exceeds the system stock; they feed both entry-note commands.
        /// The same item object can also appear in ItensSobrando.
        /// </summary>
        public Lista<ItemConferenciaEstoqueDto> ItensFaltando { get; set; }
        /// <summary>
        /// Items whose system stock exceeds the counted stock; they feed the exit and manual-note
        /// commands.
        /// </summary>
        public Lista<ItemConferenciaEstoqueDto> ItensSobrando { get; set; }

        public ICommand GerarNotaFiscalEletronicaEntradaCommand { get; set; }
        public ICommand GerarNotaDeEntradaCommand { get; set; }
        public ICommand GerarNotaSaidaCommand { get; set; }
        public ICommand GerarNotaManualCommand { get; set; }
        public ICommand AjustarEstoqueItensSobrandoCommand { get; set; }
        public ICommand AjustarEstoqueItensFaltandoCommand { get; set; }

        /// <summary>
        /// This tab reports itself valid at all times, whatever the lists hold.
        /// </summary>
        public override bool Valido => true;

        /// <summary>
        /// Leaves commands and lists null; only the DTO constructor creates them, and the null
        /// checks in the Pode methods cover this case.
        /// </summary>
        public ConferenciaEstoqueDiferencaViewModel() { }

        public ConferenciaEstoqueDiferencaViewModel(ConferenciaEstoqueDto dto)
            : base(dto)
        {
            // Both entry commands share PodeGerarNotaDeEntrada, so they are enabled and disabled
            // together.
            GerarNotaDeEntradaCommand = new DelegateCommand(GerarNotaDeEntrada, PodeGerarNotaDeEntrada);
            GerarNotaFiscalEletronicaEntradaCommand = new DelegateCommand(GerarNotaFiscalEletronicaEntrada, PodeGerarNotaDeEntrada);
            GerarNotaSaidaCommand = new DelegateCommand(GerarNotaSaida, PodeGerarNotaDeSaida);
            GerarNotaManualCommand = new DelegateCommand(GerarNotaManual, PodeGerarNotaManual);
            AjustarEstoqueItensSobrandoCommand = new DelegateCommand(AjustarEstoqueItensSobrando, PodeAjustarEstoqueItensSobrando);
            AjustarEstoqueItensFaltandoCommand = new DelegateCommand(AjustarEstoqueItensFaltando, PodeAjustarEstoqueItensFaltando);

            ItensSobrando = new Lista<ItemConferenciaEstoqueDto>();
            ItensFaltando = new Lista<ItemConferenciaEstoqueDto>();
        }

        private void GerarNotaFiscalEletronicaEntrada()
        {
            // The flag is true for both entry movements and false for exit and manual ones; only
            // the movement type separates the NF-e entry from the entry without a note.
            OnAbrirMovimentacao(new AbrirMovimentacaoEvent(true, ItensFaltando, TipoMovimentacao.EntradaNFe));
        }

        /// <summary>
        /// The empty bodies here and below meet the base class and IAbaAuxiliarViewModelBase; the
        /// tab keeps no activation state and uses no injected service.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }

        public void Desativar()
        {
        }

        public void Ativar()
        {
        }

        public void SetarService(IWService service)
        {
        }

        private bool PodeGerarNotaDeEntrada()
        {
            return ItensFaltando != null && ItensFaltando.Valido;
        }

        private void GerarNotaDeEntrada()
        {
            OnAbrirMovimentacao(new AbrirMovimentacaoEvent(true, ItensFaltando, TipoMovimentacao.EntradaSemNota));
        }

        private bool PodeGerarNotaDeSaida()
        {
            return ItensSobrando != null && ItensSobrando.Valido;
        }

        private void GerarNotaSaida()
        {
            OnAbrirMovimentacao(new AbrirMovimentacaoEvent(false, ItensSobrando, TipoMovimentacao.SaidaNFCeImpressao));
        }

        private bool PodeGerarNotaManual()
        {
            // Manual notes need the back-office manual-note setting and a non-fuel-station system,
            // besides a valid surplus list.
            return DadosSistema.PodeEmitirNotaManualRetaguarda && !DadosSistema.IsPostoCombustivel
                   && ItensSobrando != null && ItensSobrando.Valido;
        }

        private void GerarNotaManual()
        {
            OnAbrirMovimentacao(new AbrirMovimentacaoEvent(false, ItensSobrando, TipoMovimentacao.Manual));
        }

        private void AjustarEstoqueItensSobrando()
        {
            // Nothing is adjusted unless the user answers Yes.
            if (DialogoFactory.MostrarDialogoSimNao("Ajustar a quantidade do estoque conforme o estoque informado?", false) !=
                MessageBoxResult.Yes)
                return;

            // Each item's service call is started inside the parallel loop but not awaited, so the
            // loop can return before the adjustments finish; results are handled only in the
            // continuations.
            Parallel.ForEach(ItensSobrando.Itens, itemSobrando =>
            {
                // Sets the product's stock to the counted quantity, EstoqueInformado.Quantidade,
                // not to the computed surplus.
                DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task>(service => service.AjustarEstoque(itemSobrando.ProdutoServicoEmpresaReferencia, itemSobrando.EstoqueInformado.Quantidade))
                    .ContinueWith(task =>
                    {
                        // The continuation runs off the UI thread, so hiding the loader and
                        // showing an error are marshalled to the main thread. This happens once
                        // for each item as its call completes.
                        ThreadPrincipal.Executar(() =>
                        {
                            LoaderProcessoService.EsconderLoader();
                            if (task.IsFaulted) task.Exception.ShowLastException();
                        });
                    });
            });
        }

        private bool PodeAjustarEstoqueItensSobrando()
        {
            // Adjusting is offered only to MEI companies whose user holds the
            // PermitirAjustarEstoque right on ProdutoServico.
            return ItensSobrando != null && DadosSistema.IsMEI &&
                   DadosSistema.VerificarPermissao<ProdutoServico, PermitirAjustarEstoque>() && ItensSobrando.Valido;
        }

        private void AjustarEstoqueItensFaltando()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Ajustar a quantidade do estoque conforme o estoque informado?", false) !=
                MessageBoxResult.Yes)
                return;

            // Mirrors the surplus adjustment; each item's stock is set to its counted quantity,
            // and every call reports its own failure.
            Parallel.ForEach(ItensFaltando.Itens, itemFaltando =>
            {
                DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task>(service => service.AjustarEstoque(itemFaltando.ProdutoServicoEmpresaReferencia, itemFaltando.EstoqueInformado.Quantidade))
                    .ContinueWith(task =>
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            LoaderProcessoService.EsconderLoader();
                            if (task.IsFaulted) task.Exception.ShowLastException();
                        });
                    });
            });
        }

        private bool PodeAjustarEstoqueItensFaltando()
        {
            return ItensFaltando != null && DadosSistema.IsMEI &&
                   DadosSistema.VerificarPermissao<ProdutoServico, PermitirAjustarEstoque>() && ItensFaltando.Valido;
        }

        protected virtual void OnAbrirMovimentacao(AbrirMovimentacaoEvent e)
        {
            // With no subscriber the event is skipped, so the command has no effect.
            AbrirMovimentacao?.Invoke(this, e);
        }

        public void SetarItens(IList<ItemConferenciaEstoqueDto> itens)
        {
            // Clearing first keeps repeated calls from piling up earlier results.
            ItensSobrando.Limpar();
            ItensFaltando.Limpar();

            foreach (var itemConferenciaEstoque in itens)
            {
                // Holds EstoqueDtoNull defaults, so an item with no difference still has non-null
                // EstoqueFalta and EstoqueSobra for the checks below.
                var estoqueSobraFalta = new EstoqueSobraFalta();

                // Each calculator returns at once unless the counted stock is of its kind. When
                // more than one applies, a later one that finds a difference replaces the earlier
                // result.
                CalcularEstoqueNormal(itemConferenciaEstoque.EstoqueSistema, itemConferenciaEstoque.EstoqueInformado, estoqueSobraFalta);
                CalcularEstoqueSerial(itemConferenciaEstoque.EstoqueSistema, itemConferenciaEstoque.EstoqueInformado, estoqueSobraFalta);
                CalcularEstoqueGrade(itemConferenciaEstoque.EstoqueSistema, itemConferenciaEstoque.EstoqueInformado, estoqueSobraFalta);
                CalcularEstoqueLote(itemConferenciaEstoque.EstoqueSistema, itemConferenciaEstoque.EstoqueInformado, estoqueSobraFalta);

                // The computed differences are written onto the caller's DTO, so the objects in
                // the lists carry them.
                itemConferenciaEstoque.EstoqueFalta = estoqueSobraFalta.EstoqueFalta;
                itemConferenciaEstoque.EstoqueSobra = estoqueSobraFalta.EstoqueSobra;

                // An item can enter both lists, e.g. a grade item with one size over and another
                // under.
                if (itemConferenciaEstoque.EstoqueFalta.Quantidade > 0)
                    ItensFaltando.Adicionar(itemConferenciaEstoque);

                if (itemConferenciaEstoque.EstoqueSobra.Quantidade > 0)
                    ItensSobrando.Adicionar(itemConferenciaEstoque);
            }
        }

        /// <summary>
        /// Compares plain quantities. Example: system 10, counted 13 gives EstoqueFalta 3; system
        /// 10, counted 7 gives EstoqueSobra 3; equal values set neither and the defaults remain.
        /// </summary>
        private void CalcularEstoqueNormal(EstoqueDto estoqueSistema, EstoqueDto estoqueInformado, EstoqueSobraFalta estoqueSobraFalta)
        {
            if (!estoqueInformado.IsNormal)
                return;

            if (estoqueInformado.Quantidade > estoqueSistema.Quantidade)
                estoqueSobraFalta.EstoqueFalta = new EstoqueDto()
                {
                    Id = estoqueInformado.Id,
                    Quantidade = estoqueInformado.Quantidade - estoqueSistema.Quantidade,
                };

            if (estoqueSistema.Quantidade > estoqueInformado.Quantidade)
                estoqueSobraFalta.EstoqueSobra = new EstoqueDto()
                {
                    Id = estoqueInformado.Id,
                    Quantidade = estoqueSistema.Quantidade - estoqueInformado.Quantidade,
                };
        }

        /// <summary>
        /// Compares serial numbers by Id, not counts. Example: counted {A,B,C}, system {B,D} gives
        /// EstoqueFalta A and C with quantity 2, and EstoqueSobra D with quantity 1.
        /// </summary>
        private void CalcularEstoqueSerial(EstoqueDto estoqueSistema, EstoqueDto estoqueInformado, EstoqueSobraFalta estoqueSobraFalta)
        {
            if (!estoqueInformado.Is<EstoqueSerialDto>())
                return;

            var seriaisFaltando = estoqueInformado.To<EstoqueSerialDto>().Seriais
                .Where(serial =>
                {
                    var estoqueSerialSistema = estoqueSistema.To<EstoqueSerialDto>();
                    // When the system stock offers no serial view, every counted serial is treated
                    // as missing.
                    if (estoqueSerialSistema == null) return true;
                    return !estoqueSerialSistema.Seriais.Any(x => x.Id.Equals(serial.Id));
                })
                .ToListEmptyWhenNull();

            if (seriaisFaltando.Any())
                estoqueSobraFalta.EstoqueFalta = new EstoqueSerialDto()
                {
                    Id = estoqueInformado.Id,
                    Quantidade = seriaisFaltando.Count,
                    Seriais = seriaisFaltando,
                };

            // If the system stock offers no serial view, the null-conditional makes the whole
            // chain null, which the next line turns into an empty sequence.
            IEnumerable<SerialDto> seriaisSobrando = estoqueSistema.To<EstoqueSerialDto>()?.Seriais
                .Where(serial => !estoqueInformado.To<EstoqueSerialDto>().Seriais.Any(x => x.Id.Equals(serial.Id))).ToListEmptyWhenNull();

            seriaisSobrando = seriaisSobrando ?? Enumerable.Empty<SerialDto>();

            if (seriaisSobrando.Any())
                estoqueSobraFalta.EstoqueSobra = new EstoqueSerialDto()
                {
                    Id = estoqueInformado.Id,
                    Quantidade = seriaisSobrando.Count(),
                    Seriais = seriaisSobrando,
                };
        }

        /// <summary>
        /// Compares grade by grade, matching each counted grade to the system grade with the same
        /// stock Id. Only grades in the counted stock are visited, and each is compared as plain
        /// quantity and as serials.
        /// </summary>
        private void CalcularEstoqueGrade(EstoqueDto estoqueSistema, EstoqueDto estoqueInformado, EstoqueSobraFalta estoqueSobraFalta)
        {
            if (!estoqueInformado.Is<EstoqueGradeDto>())
                return;

            var estoqueGradeInformado = estoqueInformado as EstoqueGradeDto;

            var gradesFaltando = new List<GradeDto>();
            var gradesSobrando = new List<GradeDto>();

            foreach (var grade in estoqueGradeInformado.Grades)
            {
                var estoqueSobraFaltaGrade = new EstoqueSobraFalta();

                var estoqueGradeSistema = estoqueSistema.To<EstoqueGradeDto>();
                // A counted grade with no match in the system is compared against an
                // EstoqueDtoNull.
                var estoqueSistemaGrade = estoqueGradeSistema?.Grades.FirstOrDefault(x => x.Estoque.Id.Equals(grade.Estoque.Id))?.Estoque ?? new EstoqueDtoNull();

                CalcularEstoqueNormal(estoqueSistemaGrade, grade.Estoque, estoqueSobraFaltaGrade);
                CalcularEstoqueSerial(estoqueSistemaGrade, grade.Estoque, estoqueSobraFaltaGrade);

                if (estoqueSobraFaltaGrade.EstoqueFalta.Quantidade > 0)
                {
                    // Works on a clone, so replacing Estoque leaves the counted grade unchanged.
                    // Example: grade P counted 5, system 3 goes to gradesFaltando with 2; grade M
                    // counted 1, system 4 goes to gradesSobrando with 3.
                    var gradeFalta = NClone.Clone.ObjectGraph(grade);
                    gradeFalta.Estoque = estoqueSobraFaltaGrade.EstoqueFalta;
                    gradesFaltando.Add(gradeFalta);
                }

                if (estoqueSobraFaltaGrade.EstoqueSobra.Quantidade > 0)
                {
                    var gradeSobra = NClone.Clone.ObjectGraph(grade);
                    gradeSobra.Estoque = estoqueSobraFaltaGrade.EstoqueSobra;
                    gradesSobrando.Add(gradeSobra);
                }
            }

            if (gradesFaltando.Any())
            {
                // The overall quantity is the sum of the differing grades, so in the example
                // EstoqueFalta is 2 and EstoqueSobra is 3.
                estoqueSobraFalta.EstoqueFalta = new EstoqueGradeDto
                {
                    Id = estoqueInformado.Id,
                    Quantidade = gradesFaltando.Sum(x => x.Estoque.Quantidade),
                    Grades = gradesFaltando,
                };
            }

            if (gradesSobrando.Any())
            {
                estoqueSobraFalta.EstoqueSobra = new EstoqueGradeDto
                {
                    Id = estoqueInformado.Id,
                    Quantidade = gradesSobrando.Sum(x => x.Estoque.Quantidade),
                    Grades = gradesSobrando,
                };
            }
        }

        /// <summary>
        /// Works like the grade calculation but per lot, matched by the lot stock's Id, and also
        /// runs the grade calculation on each lot's stock, so a lot holding grades is compared
        /// grade by grade.
        /// </summary>
        private void CalcularEstoqueLote(EstoqueDto estoqueSistema, EstoqueDto estoqueInformado, EstoqueSobraFalta estoqueSobraFalta)
        {
            if (!estoqueInformado.Is<EstoqueLoteDto>())
                return;

            var estoqueLoteInformado = estoqueInformado as EstoqueLoteDto;

            var lotesFaltando = new List<LoteDto>();
            var lotesSobrando = new List<LoteDto>();

            foreach (var lote in estoqueLoteInformado.Lotes)
            {
                var estoqueSobraFaltaLote = new EstoqueSobraFalta();

                var estoqueLoteSistema = estoqueSistema.To<EstoqueLoteDto>();
                // The null-conditional on Lotes also covers a system lot stock whose list is null.
                var estoqueSistemaLote = estoqueLoteSistema?.Lotes?.FirstOrDefault(x => x.Estoque.Id.Equals(lote.Estoque.Id))?.Estoque ?? new EstoqueDtoNull();

                CalcularEstoqueNormal(estoqueSistemaLote, lote.Estoque, estoqueSobraFaltaLote);
                CalcularEstoqueSerial(estoqueSistemaLote, lote.Estoque, estoqueSobraFaltaLote);
                CalcularEstoqueGrade(estoqueSistemaLote, lote.Estoque, estoqueSobraFaltaLote);


                if (estoqueSobraFaltaLote.EstoqueFalta.Quantidade > 0)
                {
                    // The clone keeps the counted lot untouched while its Estoque is replaced by
                    // the difference.
                    var gradeFalta = NClone.Clone.ObjectGraph(lote);
                    gradeFalta.Estoque = estoqueSobraFaltaLote.EstoqueFalta;
                    lotesFaltando.Add(gradeFalta);
                }

                if (estoqueSobraFaltaLote.EstoqueSobra.Quantidade > 0)
                {
                    var gradeSobra = NClone.Clone.ObjectGraph(lote);
                    gradeSobra.Estoque = estoqueSobraFaltaLote.EstoqueSobra;
                    lotesSobrando.Add(gradeSobra);
                }
            }

            if (lotesFaltando.Any())
            {
                // Lot totals sum the differing lots' quantities, as the grade totals do.
                estoqueSobraFalta.EstoqueFalta = new EstoqueLoteDto
                {
                    Id = estoqueInformado.Id,
                    Quantidade = lotesFaltando.Sum(x => x.Estoque.Quantidade),
                    Lotes = lotesFaltando
                };
            }

            if (lotesSobrando.Any())
            {
                estoqueSobraFalta.EstoqueSobra = new EstoqueLoteDto
                {
                    Id = estoqueInformado.Id,
                    Quantidade = lotesSobrando.Sum(x => x.Estoque.Quantidade),
                    Lotes = lotesSobrando
                };
            }
        }

        /// <summary>
        /// Per-comparison result passed into the calculators and filled by them; the grade and lot
        /// calculations create a fresh one for each grade or lot so results do not leak between
        /// them.
        /// </summary>
        public class EstoqueSobraFalta
        {
            public EstoqueSobraFalta()
            {
                EstoqueFalta = new EstoqueDtoNull();
                EstoqueSobra = new EstoqueDtoNull();
            }

            public EstoqueDto EstoqueSobra { get; set; }
            public EstoqueDto EstoqueFalta { get; set; }
        }
    }
}
