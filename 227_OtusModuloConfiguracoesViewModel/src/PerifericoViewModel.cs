/*
 * Groups the view models for the terminal's peripherals, such as scale, serial reader, printers,
 * display, fiscal devices, biometric and card readers and POS terminal, around one
 * ConfiguracaoClient. The constructor builds each child from its part of the DTO and creates some
 * of them only when the logged company or user qualifies, so those stay null otherwise.
 * ProjectedAsViewModel and AtualizarDto forward to each child in turn and skip the null ones.
 * Valido checks that no two of the serial-port devices share a port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class PerifericoViewModel : ViewModelDtoBase<ConfiguracaoClient>
    {
        public PerifericoViewModel(ConfiguracaoClient dto) : base(dto)
        {
            Balanca = new BalancaViewModel(dto.Balanca);
            // When there is no serial reader setting, null is passed to its view model.
            LeitorSerial = new LeitorSerialViewModel(dto.LeitorSerial?.Serial);
            ImpressoraCheque = new ImpressoraChequeViewModel(dto.ImpressoraCheque);
            ImpressoraNaoFiscal = new ImpressoraNaoFiscalViewModel(dto.ImpressoraNaoFiscal);
            ImpressoraNaoFiscalDanfeNfe = new ImpressoraNaoFiscalDanfeNfeViewModel(dto.ImpressoraNaoFiscalDanfeNfe);
            ImpressoraNaoFiscalEtiqueta = new ImpressoraNaoFiscalEtiquetaViewModel(dto.ImpressoraNaoFiscalEtiqueta);
            ImpressoraNaoFiscalOutrosImpressos = new ImpressoraNaoFiscalOutrosImpressosViewModel(dto.ImpressoraNaoFiscalOutrosImpressos);
            Display = new DisplayViewModel(dto.Display);

            // Device-specific children exist only when they apply: ECF when the PDV has ECFs, SAT
            // when it has SATs and MFe cannot be emitted, fuel station settings for fuel stations,
            // MFe when Ceará fiscal documents can be issued, and the biometric reader for
            // administrators.
            if (DadosSistema.EmpresaLogada.PontoDeVenda.Ecfs.Any())
                Ecf = new EcfViewModel(dto.Ecf);

            if (DadosSistema.EmpresaLogada.PontoDeVenda.Sats.Any() && !DadosSistema.PodeEmitirMfe)
                Sat = new SatViewModel(dto.Sat);

            if (DadosSistema.IsPostoCombustivel)
                Posto = new PostoViewModel(dto.Posto);

            if (DadosSistema.PodeEmitirDocumentoFiscalCeara)
                Mfe = new MFeViewModel(dto.Mfe ?? ConfiguracaoMFe.Criar());

            if (DadosSistema.IsAdministrador)
                LeitorBiometrico = new LeitorBiometricoViewModel(dto.LeitorBiometrico ?? ConfiguracaoLeitorBiometrico.Criar());

            TerminalPos = new TerminalPosViewModel(dto.TerminalPos ?? ConfiguracaoTerminalPos.Criar());

            LeitorCartao = new LeitorCartaoViewModel(dto.LeitorCartao);
        }

        public BalancaViewModel Balanca { get;  protected set; }
        public LeitorSerialViewModel LeitorSerial { get; protected set; }

        public DisplayViewModel Display { get; protected set; }

        public ImpressoraChequeViewModel ImpressoraCheque { get; protected set; }
        public ImpressoraNaoFiscalViewModel ImpressoraNaoFiscal { get; protected set; }
        public ImpressoraNaoFiscalDanfeNfeViewModel ImpressoraNaoFiscalDanfeNfe { get; protected set; }
        public ImpressoraNaoFiscalEtiquetaViewModel ImpressoraNaoFiscalEtiqueta { get; protected set; }
        public ImpressoraNaoFiscalOutrosImpressosViewModel ImpressoraNaoFiscalOutrosImpressos { get; protected set; }

        public EcfViewModel Ecf { get; protected set; }
        public SatViewModel Sat { get; protected set; }
        public PostoViewModel Posto { get; protected set; }
        public MFeViewModel Mfe { get; protected set; }

        public LeitorBiometricoViewModel LeitorBiometrico { get; protected set; }
        public TerminalPosViewModel TerminalPos { get; protected set; }
        public LeitorCartaoViewModel LeitorCartao { get; protected set; }

        public override void ProjectedAsViewModel()
        {
            Balanca.ProjectedAsViewModel();
            LeitorSerial.ProjectedAsViewModel();

            ImpressoraCheque.ProjectedAsViewModel();
            ImpressoraNaoFiscal.ProjectedAsViewModel();
            ImpressoraNaoFiscalDanfeNfe.ProjectedAsViewModel();
            ImpressoraNaoFiscalEtiqueta.ProjectedAsViewModel();
            ImpressoraNaoFiscalOutrosImpressos.ProjectedAsViewModel();

            // These children may not have been created and are skipped when null.
            Ecf?.ProjectedAsViewModel();
            Sat?.ProjectedAsViewModel();
            Posto?.ProjectedAsViewModel();
            Mfe?.ProjectedAsViewModel();

            LeitorBiometrico?.ProjectedAsViewModel();

            Display?.ProjectedAsViewModel();
            TerminalPos?.ProjectedAsViewModel();
            LeitorCartao?.ProjectedAsViewModel();
        }

        public override bool Valido
        {
            get
            {
                // Collects each selected port other than "Nenhuma" and is valid only when none
                // repeats. A scale on COM1 and a serial reader on COM1 give two entries but only
                // one distinct, so the result is false.
                var portas = new List<string>();

                if (Balanca.Porta.ComboBox.ItemSelecionado.Descricao != "Nenhuma")
                    portas.Add(Balanca.Porta.ComboBox.ItemSelecionado.Descricao);

                if (LeitorSerial.Porta.ComboBox.ItemSelecionado.Descricao != "Nenhuma")
                    portas.Add(LeitorSerial.Porta.ComboBox.ItemSelecionado.Descricao);

                if (ImpressoraCheque.Porta.ComboBox.ItemSelecionado.Descricao != "Nenhuma")
                    portas.Add(ImpressoraCheque.Porta.ComboBox.ItemSelecionado.Descricao);

                // The ECF port counts only when an ECF view model was created for this point of
                // sale.
                if (HelperObject.IsNotNull(Ecf))
                    if (Ecf.Porta.ComboBox.ItemSelecionado?.Descricao != "Nenhuma")
                        portas.Add(Ecf.Porta.ComboBox.ItemSelecionado?.Descricao);

                return portas.Distinct().Count() == portas.Count;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Each child that exists receives the same ConfiguracaoDto reference and writes its
            // own part onto it, and the base call runs only after all of them.
            var configuracaoClient = dto as ConfiguracaoDto;

            Balanca.AtualizarDto(ref configuracaoClient);
            LeitorSerial.AtualizarDto(ref configuracaoClient);

            ImpressoraCheque.AtualizarDto(ref configuracaoClient);
            ImpressoraNaoFiscal.AtualizarDto(ref configuracaoClient);
            ImpressoraNaoFiscalDanfeNfe.AtualizarDto(ref configuracaoClient);
            ImpressoraNaoFiscalEtiqueta.AtualizarDto(ref configuracaoClient);
            ImpressoraNaoFiscalOutrosImpressos.AtualizarDto(ref configuracaoClient);

            Ecf?.AtualizarDto(ref configuracaoClient);
            Sat?.AtualizarDto(ref configuracaoClient);
            Posto?.AtualizarDto(ref configuracaoClient);
            Mfe?.AtualizarDto(ref configuracaoClient);

            LeitorBiometrico?.AtualizarDto(ref configuracaoClient);

            Display?.AtualizarDto(ref configuracaoClient);
            LeitorCartao?.AtualizarDto(ref configuracaoClient);
            TerminalPos?.AtualizarDto(ref configuracaoClient);

            base.AtualizarDto(ref configuracaoClient);
        }
    }
}
