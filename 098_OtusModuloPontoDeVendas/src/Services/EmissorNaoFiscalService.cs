/*
 * Acts as a non-fiscal emitter for the point of sale. The sale-flow steps (open, sell, price,
 * discount, surcharge, total, pay, finish, cancel, identify, cancel item) are empty virtual hooks
 * here, so the real work is printing through `IImpressoraNaoFiscalService`. Report methods take
 * their lines either from the caller or from base-class collections such as `ContraVale`,
 * `FarmaciaPbm` and `SeriaisVendidos`, and they skip printing when those collections are empty.
 * Copy counts come from `DadosSistema.ConfiguracaoDto.Saida`, and `DadosSistema.TamanhoBobina`
 * chooses layouts and separator widths. The encerrantes reports fetch their body through
 * `_service.Canal` and wrap it in a company header and a timestamp footer.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using System.Windows;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Reports;
using Otus.Modulo.PontoDeVendas.ViewModels;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class EmissorNaoFiscalService : EmissorService
    {
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IWService _service;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IGeradorImpressoTurnoService _geradorImpressoTurnoService;
        /// <summary>
        /// `shipayService` and `tefService` are only handed to the base class; this class keeps the
        /// printer, the channel service and the person repository for its own printing.
        /// </summary>
        public EmissorNaoFiscalService(IImpressoraNaoFiscalService impressoraNaoFiscalService, IWService service, IShipayService shipayService, IRepositoryRead<Pessoa> pessoaRepositoryRead,ITefService tefService)
            : base(service, shipayService,tefService)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _service = service;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            // The turn-print generator is built here rather than injected, and its flag is true
            // only when the paper setting is `Bit56mm`. The paper setting must therefore be loaded
            // before construction, and later changes to it do not reach this instance.
            _geradorImpressoTurnoService = new GeradorImpressoTurnoService(DadosSistema.TamanhoBobina == TamanhoBobina.Bit56mm);
        }

        /// <summary>
        /// Raises the loaded event at once, without touching the printer. An override that does not
        /// call this method leaves the event unraised.
        /// </summary>
        public virtual void InicializarEmissor()
        {
            OnEmissorCarregadoEvent();
        }

        /// <summary>
        /// This hook and the other empty virtual sale steps below do nothing on this class, neither
        /// to the printer nor to any state.
        /// </summary>
        public virtual void Abrir()
        {
        }

        public virtual void Vender(ItemDocumentoFiscal item)
        {
        }

        public virtual void AlterarPrecoUnitario(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
        }

        public virtual void AplicarDesconto(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
        }

        public virtual void AplicarAcrescimo(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
        }

        public virtual void Totalizar(AcrescimoDesconto acrescimoDesconto)
        {
        }

        public virtual void EfetuarPagamento(ItemPagamentoViewModel itemPagamento)
        {
        }

        public virtual void Finalizar(IEnumerable<IMensagemPromocional> mensagemPromocional)
        {
        }

        public virtual void Cancelar(IEstadoDocumentoFiscal estadoDocumentoFiscal, Autorizacao autorizacao)
        {
        }

        /// <summary>
        /// Prints as many copies as `NumeroViasSuprimentoSangria` says, so a value of 0 or less
        /// prints nothing. Each copy is regenerated from the same arguments. The caller's `titulo`
        /// is passed in the generator's second position, ahead of `observacao`, which is the
        /// reverse of this method's parameter order.
        /// </summary>
        public void EmitirSuprimento(decimal valor, string observacao, string titulo)
        {
            for (var i = 0; i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasSuprimentoSangria.Valor; i++)
                _impressoraNaoFiscalService.Imprimir(_geradorImpressoTurnoService.RetornarImpressoSuprimentoSangria(valor, titulo, observacao, DadosSistema.NomeUsuario));
        }

        /// <summary>
        /// Same loop and copy count as `EmitirSuprimento`, but the title is fixed to "SANGRIA"
        /// instead of coming from the caller.
        /// </summary>
        public void EmitirSangria(decimal valor, string observacao)
        {
            for (var i = 0; i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasSuprimentoSangria.Valor; i++)
                _impressoraNaoFiscalService.Imprimir(_geradorImpressoTurnoService.RetornarImpressoSuprimentoSangria(valor, "SANGRIA", observacao, DadosSistema.NomeUsuario));
        }

        public virtual void IdentificarConsumidor(ConsumidorLocal consumidor)
        {
        }
        /// <summary>
        /// Has an empty body and is not virtual, so a call through this type does nothing
        /// regardless of its arguments.
        /// </summary>
        public void EmitirComprovanteNaoFiscalRecebimento(ConsumidorLocal consumidor, string especie, decimal valorRecebido, decimal valorQuitado)
        {
        }
        /// <summary>
        /// Always returns 0 on this class; only overrides can supply a real document number.
        /// </summary>
        public virtual long RetornarNumeroDocumento()
        {
            return 0;
        }
        public virtual void CancelarItem(int numeroItem)
        {
        }
        /// <summary>
        /// Any exception from the printer's drawer command is swallowed here, so the caller gets no
        /// signal that the drawer failed to open.
        /// </summary>
        public void AbrirGaveta()
        {
            try
            {
                _impressoraNaoFiscalService.AbrirGaveta();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Prints `NumeroViasRecibo` copies of the same `linhas`. A lazily built sequence is
        /// enumerated again for each copy.
        /// </summary>
        public void ImprimirRelatorioGerencialRecebimento(IEnumerable<string> linhas)
        {
            for (var i = 0; i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasRecibo.Valor; i++)
                _impressoraNaoFiscalService.Imprimir(linhas);
        }
        /// <summary>
        /// This method and the two that follow print the given lines exactly once, with no
        /// configured copy count.
        /// </summary>
        public void ImprimirRelatorioGerencialDav(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }
        public void ImprimirRelatorioGerencialDavOs(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }

        public void ImprimirRelatorioGerencialDavOrcamento(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }

        /// <summary>
        /// Passes a report object rather than raw lines, using the printer service's `IRelatorio`
        /// overload.
        /// </summary>
        public void ImprimirRelatorioGerencialDavEOrcamentoEDavOs(IRelatorio impresso)
        {
            _impressoraNaoFiscalService.Imprimir(impresso);
        }
        /// <summary>
        /// `ContraVale` is filled elsewhere in the base class; when it is null or empty nothing is
        /// printed and the call returns quietly.
        /// </summary>
        public override void ImprimirRelatorioGerencialContraVale()
        {
            if (ContraVale == null || !ContraVale.Any())
                return;

            _impressoraNaoFiscalService.Imprimir(ContraVale);
        }

        public override void ImprimirRelatorioGerencialContraValePresente()
        {
            if (ContraValePresente == null || !ContraValePresente.Any())
                return;

            _impressoraNaoFiscalService.Imprimir(ContraValePresente);
        }

        /// <summary>
        /// Prints a fixed two copies, whereas the PBM receipt below takes its copy count from
        /// configuration.
        /// </summary>
        protected override void ImprimirRelatorioGerencialFarmaciaPopular()
        {
            if (FarmaciaPopular == null || !FarmaciaPopular.Any())
                return;

            for (var i = 0; i < 2; i++)
                _impressoraNaoFiscalService.Imprimir(FarmaciaPopular);
        }

        /// <summary>
        /// With `NumeroViasComprovantePbm` at 3, the non-empty `FarmaciaPbm` lines are printed
        /// three times in a row.
        /// </summary>
        protected override void ImprimirRelatorioGerencialFarmaciaPbm()
        {
            if (FarmaciaPbm == null || !FarmaciaPbm.Any())
                return;

            for (var i = 0; i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasComprovantePbm.Valor; i++)
                _impressoraNaoFiscalService.Imprimir(FarmaciaPbm);
        }

        /// <summary>
        /// Also skips printing when every entry is null or empty. For example, ["", null] prints
        /// nothing, while ["", "x"] prints both lines, the blank one included.
        /// </summary>
        protected override void ImprimirRelatorioGerencialTerminalPos()
        {
            if (ImpressoTerminalPos == null || !ImpressoTerminalPos.Any() || ImpressoTerminalPos.All(x => x.IsNullOrEmpty()))
                return;

            _impressoraNaoFiscalService.Imprimir(ImpressoTerminalPos);
        }

        /// <summary>
        /// Nothing prints without carne data. The two copies are governed by separate flags, so
        /// either, both or neither may print, and the establishment copy always comes before the
        /// client copy.
        /// </summary>
        public override void ImprimirRelatorioGerencialParcelamento()
        {
            if (DadosRelatorioCarne == null)
                return;


            // `Bit56mm` selects the 56/57/58 mm layouts; every other paper setting falls through
            // to the 79/80 mm layouts.
            if (DadosSistema.TamanhoBobina == TamanhoBobina.Bit56mm)
            {

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    // Both copies are built around the same `DadosRelatorioCarne` instance, given
                    // as `Parametros.Objeto`, along with the configured roll paper and left
                    // margin.
                    var via = new ParcelamentoViaEstabelecimento56Mm57Mm58Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new Parametros()
                        {
                            Objeto = DadosRelatorioCarne
                        }
                    };


                    _impressoraNaoFiscalService.Imprimir(via);

                }

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var via = new ParcelamentoViaCliente56Mm57Mm58Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new Parametros()
                        {
                            Objeto = DadosRelatorioCarne
                        }
                    };

                    _impressoraNaoFiscalService.Imprimir(via);
                }
            }
            else
            {
                // Same flag logic as the narrow-paper branch, but using the wider layout classes.
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirViaEstabelecimentoCarneVendaPrazo.Valor)
                {
                    var viaEstabelecimento=new ParcelamentoViaEstabelecimento79Mm80Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new Parametros()
                        {
                            Objeto = DadosRelatorioCarne

                        }
                    };
                    _impressoraNaoFiscalService.Imprimir(viaEstabelecimento);

                }

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirCarneVendaPrazo.Valor)
                {
                    var viaCliente=new ParcelamentoViaCliente79Mm80Mm(DadosSistema.RollPaper, DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                    {
                        Parametros = new Parametros()
                        {
                            Objeto = DadosRelatorioCarne
                        }
                    };
                    _impressoraNaoFiscalService.Imprimir(viaCliente);
                }
            }
        }

        /// <summary>
        /// Builds a new conference-print service on every call, sharing this emitter's printer and
        /// person repository with it.
        /// </summary>
        public override void ImprimirConferenciaMesaConta(long numeroMesaConta, bool mostrarPreview)
        {
            new ImpressaoConferenciaMesaService(_impressoraNaoFiscalService, _pessoaRepositoryRead).ImprimirConferenciaMesaConta(numeroMesaConta, mostrarPreview);
        }

        public override void ImprimirTotalizacaoConferenciaMesaConta(IEnumerable<long> numerosMesaConta, bool mostrarPreview)
        {
            // Zero or one account prints nothing, so the totalization only happens for two or
            // more. `Count()` enumerates the sequence here, and it is enumerated again downstream.
            if (numerosMesaConta.Count() <= 1)
                return;
            new ImpressaoConferenciaMesaService(_impressoraNaoFiscalService, _pessoaRepositoryRead).ImprimirTotalizacaoConferenciaMesaConta(numerosMesaConta, mostrarPreview);
        }

        public override void ImprimirRelatorioGerencialSeriaisVendidos()
        {
            if (SeriaisVendidos.IsNull() || !SeriaisVendidos.Any())
                return;

            // Blocks on a yes/no dialog, and any answer other than Yes cancels the print.
            if (DialogoFactory.MostrarDialogoSimNao("Imprimir relatório gerencial de seriais vendidos?") != MessageBoxResult.Yes)
                return;

            _impressoraNaoFiscalService.Imprimir(SeriaisVendidos.Select(x => x.Informacao));
        }

        /// <summary>
        /// Prints `NumeroViasComprovanteCarteiraDigital` copies of the transaction information
        /// lines.
        /// </summary>
        public override void ImprimirRelatorioGerencialInformacoesTransacao()
        {
            for (var i = 0; i < DadosSistema.ConfiguracaoDto.Saida.NumeroViasComprovanteCarteiraDigital.Valor; i++)
            {
                // Because this check sits inside the loop, null or empty data returns on the first
                // pass. A copy count of 0 skips the check altogether.
                if (InformacoesTransacao.IsNull() || !InformacoesTransacao.Any())
                    return;

                _impressoraNaoFiscalService.Imprimir(InformacoesTransacao.Select(x => x.Informacao));
            }
        }

        /// <summary>
        /// This override and the ones that follow forward the caller's lines unchanged, one copy
        /// each.
        /// </summary>
        public override void ImprimirRelatorioAfericoes(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }

        public override void ImprimirRelatorioDescontinuidadeEncerrante(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }

        public override void ImprimirRelatorioGerencialFechamentoTurno(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }

        public override void ImprimirRelatorioGerencialMesaContaCredito(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }

        public override void ImprimirTotalizacaoPorEspecie(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }

        public override void ImprimirRelatorioGerencialEncerrantes()
        {
            // The report body comes from the fuel module through the channel service before the
            // header is composed; if the call throws, nothing is printed.
            var linhasImpressao = _service.Canal<IPostoCombustivelModuleService, IEnumerable<string>>(x => x.ObterRelatorioEncerrantes());
            var linhasTotal = new List<string>();
            // The separator width follows the paper: 32 characters on `Bit56mm`, otherwise 40. So
            // on 56 mm paper each separator line is 32 '=' signs.
            var larguraLinha = DadosSistema.TamanhoBobina == TamanhoBobina.Bit56mm ? 32 : 40;
            linhasTotal.Add(DadosSistema.EmpresaLogada.Nome);
            linhasTotal.Add(DadosSistema.EmpresaLogada.CpfCnpjFormatado);
            linhasTotal.Add("".PadRight(larguraLinha, '='));
            linhasTotal.AddRange(linhasImpressao);
            linhasTotal.Add("".PadRight(larguraLinha, '='));
            // The footer uses the local clock in dd/MM/yyyy HH:mm format.
            linhasTotal.Add($"Gerado em {DateTime.Now:dd/MM/yyyy HH:mm}");

            _impressoraNaoFiscalService.Imprimir(linhasTotal);
        }

        /// <summary>
        /// Same frame as the overall encerrantes report, with an extra block between the first two
        /// separators that shows the requested start and end in the same date format.
        /// </summary>
        public override void ImprimirRelatorioEncerrantesPorPeriodo(DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            // The period bounds are passed unchanged to the remote query and are also printed in
            // the header, so the printout shows exactly the range that was asked for.
            var linhasImpressao = _service.Canal<IPostoCombustivelModuleService, IEnumerable<string>>(x => x.ObterRelatorioEncerrantesPorPeriodo(dataHoraInicial, dataHoraFinal));
            var linhasTotal = new List<string>();
            var larguraLinha = DadosSistema.TamanhoBobina == TamanhoBobina.Bit56mm ? 32 : 40;
            linhasTotal.Add(DadosSistema.EmpresaLogada.Nome);
            linhasTotal.Add(DadosSistema.EmpresaLogada.CpfCnpjFormatado);
            linhasTotal.Add("".PadRight(larguraLinha, '='));
            linhasTotal.Add("Período informado:");
            linhasTotal.Add($"De {dataHoraInicial:dd/MM/yyyy HH:mm}");
            linhasTotal.Add($"Até {dataHoraFinal:dd/MM/yyyy HH:mm}");
            linhasTotal.Add("".PadRight(larguraLinha, '='));
            linhasTotal.AddRange(linhasImpressao);
            linhasTotal.Add("".PadRight(larguraLinha, '='));
            linhasTotal.Add($"Gerado em {DateTime.Now:dd/MM/yyyy HH:mm}");

            _impressoraNaoFiscalService.Imprimir(linhasTotal);
        }

        /// <summary>
        /// Forwards the pending-fuelling lines to the printer unchanged, in a single copy.
        /// </summary>
        public override void ImprimirRelatorioGerencialAbastecimentosPendentes(IEnumerable<string> linhas)
        {
            _impressoraNaoFiscalService.Imprimir(linhas);
        }
    }
}
