namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas;
    using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Modulo.AutoatendimentoBalancas.Reports;

    /// <summary>
    /// Sends the captured item to a comanda instead of only printing it.
    /// </summary>
    public class ComandaCapturaPesoViewModel: CapturaPesoViewModel
    {
        private readonly IWService _service;
        private readonly Func<bool> _ativouIgnorarProdutoSubstituto;
        private readonly Action _desativarIgnorarProdutoSubstituto;
        /// <summary>
        /// Set true by Processar and cleared only when OnCodigoComandaChanged accepts a code, which
        /// ends the wait loop.
        /// </summary>
        private bool _aguardandoLeituraComanda;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        public ComandaCapturaPesoViewModel(IBalancaService balancaService, IWService service, AutoatendimentoBalancaDto autoatendimentoBalancaDto, Func<bool> ativouIgnorarProdutoSubstituto, Action desativarIgnorarProdutoSubstituto, IImpressoraNaoFiscalService impressoraNaoFiscalService) : base(balancaService, autoatendimentoBalancaDto, ativouIgnorarProdutoSubstituto)
        {
            _service = service;
            _ativouIgnorarProdutoSubstituto = ativouIgnorarProdutoSubstituto;
            _desativarIgnorarProdutoSubstituto = desativarIgnorarProdutoSubstituto;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
        }

        public bool FocoNoCodigoComanda
        {
            get { return GetProperty(() => FocoNoCodigoComanda); }
            set { SetProperty(()=>FocoNoCodigoComanda, value); }
        }

        public string CodigoComanda
        {
            get { return GetProperty(() => CodigoComanda); }
            set { SetProperty(() => CodigoComanda, value, OnCodigoComandaChanged); }
        }

        /// <summary>
        /// Validates each new code; only a code that passes every check clears the wait flag, and a
        /// rejected code is wiped so the next scan starts fresh.
        /// </summary>
        private void OnCodigoComandaChanged()
        {
            if (string.IsNullOrWhiteSpace(CodigoComanda))
                return;

            // Codes that parse below 1 are refused with a rescan message; an empty value set by
            // this handler stops at the blank check above.
            if (HelperString.ToLong(CodigoComanda) < 1)
            {
                MensagemOrientacao = "NÃO FOI POSSÍVEL LER COMANDA, ESCANEIE NOVAMENTE!";
                CodigoComanda = string.Empty;
                return;
            }

            // A limit of 0 or less disables the check; with a limit of 50, code 51 is refused and
            // the technical message clears itself after 3 seconds.
            if (DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoMesasContasCliente.Valor > 0
                && HelperString.ToLong(CodigoComanda) > DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoMesasContasCliente.Valor)
            {
                MensagemTecnica = "NÚMERO INFORMADO FORA DO LIMITE ESTABELECIDO!";
                CodigoComanda = string.Empty;
                DormirAsync(3000, parametro =>
                {
                    MensagemTecnica = string.Empty;
                });
                return;
            }

            _aguardandoLeituraComanda = false;
        }

        /// <summary>
        /// The ignore-substitute switch is turned off only after SalvarComanda has reached its
        /// first await, so the substitute decision already read the flag's earlier value.
        /// </summary>
        protected override void Processar()
        {
            base.Processar();
            CodigoComanda = string.Empty;
            MensagemOrientacao = "ESCANEIE A COMANDA";
            // Toggling the focus flag after 100 ms raises a change even if it already held the
            // same value.
            DormirSync(100, () => FocoNoCodigoComanda = !FocoNoCodigoComanda);
            _aguardandoLeituraComanda = true;
            AguardarLeituraComanda();
            _desativarIgnorarProdutoSubstituto();
        }

        private void AguardarLeituraComanda()
        {
            // With automatic numbering enabled, the next sequence number is written to
            // CodigoComanda after a second and goes through the same validation as a scanned code.
            if (DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante.GerarNumeracaoComandaAutoatendimentoAutomaticamente.Valor)
                DormirSync(1000, () => { CodigoComanda = ObterProximaSequenciaComandaAutoatendimento().ToStringOrEmpty(); });

            // There is no timeout: the loop keeps toggling focus every 100 ms until a valid code
            // arrives.
            while (_aguardandoLeituraComanda)
            {
                System.Threading.Thread.Sleep(100);
                FocoNoCodigoComanda = !FocoNoCodigoComanda;
            }

            SalvarComanda();
        }

        private long ObterProximaSequenciaComandaAutoatendimento()
        {
            return DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IAutoatendimentoBalancaModuleService, long>(service => service.ObterProximaSequenciaComandaAutoatendimento(DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante.SequenciaComandaAutoatendimento.Referencia));
        }

        /// <summary>
        /// async void, so Processar continues once the save call is awaited, and exceptions from
        /// the service are not returned to it.
        /// </summary>
        private async void SalvarComanda()
        {
            // Substitutes when ignoring is off, a real substitute exists and the total exceeds its
            // price; total 32.50 against a substitute at 29.90 posts the substitute once at 29.90.
            var adicionarSubstituto = !_ativouIgnorarProdutoSubstituto() && Item.ProdutoSubstituto.IsNot<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDtoNull>() && Total > Item.ProdutoSubstituto.Preco.PrecoVendaVigente;

            var itemMesaConta = adicionarSubstituto ? RetornarItemMesaContaSubstituto() : RetornarItemMesaConta();

            DevExpress.XtraReports.UI.XtraReport relatorio = null;

            if (DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante.ImprimirComprovanteComanda.Valor)
            {
                var itemLancamentoManual = Item is ItemLancamentoManual;
                var pesoImprimir = itemLancamentoManual ? QuantidadeItemManual : Peso;
                // A manual item prints price times quantity, such as 4.00 × 3 = 12.00; otherwise
                // it prints the substitute's price or the weighed total.
                var totalImprimir = itemLancamentoManual ? Item.Preco * QuantidadeItemManual :
                                    adicionarSubstituto ? Item.ProdutoSubstituto.Preco.PrecoVendaVigente : Total;

                // A bobina size of _76Mm selects the 56/57/58 mm report, and every other size
                // selects the 79/80 mm report.
                relatorio = DadosSistema.TamanhoBobina == TamanhoBobina._76Mm ?
                    new RelatorioAutoatendimento56Mm57Mm58Mm(Item, totalImprimir, pesoImprimir, adicionarSubstituto, HelperString.ToLong(CodigoComanda)).Processar() :
                    new RelatorioAutoatendimento79Mm80Mm(Item, totalImprimir, pesoImprimir, adicionarSubstituto, HelperString.ToLong(CodigoComanda)).Processar();
            }

            // The sale department is stamped just before saving so the saved item carries it.
            itemMesaConta.DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia;

            await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IRestauranteModuleService, Task>(x => x.Salvar(new[] { itemMesaConta }, DadosSistema.DeveImprimirAmbienteProducaoPainelPedido));

            // The report is built before the save but printed only after it finishes; relatorio
            // stays null when printing is off.
            if (DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante.ImprimirComprovanteComanda.Valor && relatorio.IsNotNull())
                Imprimir(relatorio);

            // Clearing the code readies the view for the next comanda.
            CodigoComanda = string.Empty;
        }

        /// <summary>
        /// Printing runs through ThreadPrincipal, and any exception is shown instead of being
        /// propagated.
        /// </summary>
        private void Imprimir(DevExpress.XtraReports.UI.XtraReport impresso)
        {
            try
            {
                ThreadPrincipal.Executar(() => _impressoraNaoFiscalService.Imprimir(impresso));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }
        
        /// <summary>
        /// Quantity is the manual count for hand-entered items and the scale weight otherwise,
        /// priced at the item's unit price.
        /// </summary>
        private ItemMesaContaDto RetornarItemMesaConta()
        {
            return new ItemMesaContaDto
            {
                ProdutoServicoEmpresaReferencia = Item.Dto.Id,
                NumeroMesaConta = HelperString.ToLong(CodigoComanda),
                Quantidade = Item is ItemLancamentoManual ? QuantidadeItemManual : Peso,
                DataHora = DateTime.Now,
                Descricao = Item.Descricao,
                Codigo = Item.Dto.ProdutoServico.CodigoInterno,
                Unidade = Item.Dto.ProdutoServico.UnidadeMedida.Sigla,
                ValorUnitario = Item.Preco,
                Situacao = SituacaoMesaConta.NenhumaImpressao
            };
        }

        /// <summary>
        /// The substitute is always posted as quantity 1 at its current sale price, whatever the
        /// weight.
        /// </summary>
        private ItemMesaContaDto RetornarItemMesaContaSubstituto()
        {
            return new ItemMesaContaDto
            {
                ProdutoServicoEmpresaReferencia = Item.ProdutoSubstituto.Id,
                NumeroMesaConta = HelperString.ToLong(CodigoComanda),
                Quantidade = 1,
                DataHora = DateTime.Now,
                Descricao = Item.ProdutoSubstituto.ProdutoServico.Descricao,
                Codigo = Item.ProdutoSubstituto.ProdutoServico.CodigoInterno,
                Unidade = Item.ProdutoSubstituto.ProdutoServico.UnidadeMedida.Sigla,
                ValorUnitario = Item.ProdutoSubstituto.Preco.PrecoVendaVigente,
                Situacao = SituacaoMesaConta.NenhumaImpressao
            };
        }
    }
}
