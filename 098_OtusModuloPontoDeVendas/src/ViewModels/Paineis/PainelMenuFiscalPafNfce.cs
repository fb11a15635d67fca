/*
 * Fiscal menu for the NFC-e point of sale. It passes null where the ECF menus pass an IEcfService,
 * keeps a non-fiscal printer service for subclasses, and replaces the option set with four PAF
 * entries at fixed positions. Subclasses call AdicionarOpcoes first and then append their own
 * items.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMenuFiscalPafNfce : PainelMenuFiscal
    {
        protected readonly IImpressoraNaoFiscalService ImpressoraNaoFiscalService;

        public PainelMenuFiscalPafNfce()
        {

        }

        public PainelMenuFiscalPafNfce(IImpressoraNaoFiscalService impressoraNaoFiscalService, IEventPublisher eventPublisher, IArquivoAuxiliarService arquivoAuxiliarService, ISessaoService sessaoService, IEnvioPafEcfService envioPafEcfService, IProdutoServicoRepositoryRead produtoServicoRepositoryRead, IWService service, Seletor<IPainel> seletor) : base(null, eventPublisher, arquivoAuxiliarService, sessaoService, envioPafEcfService, produtoServicoRepositoryRead, service, seletor)
        {
            ImpressoraNaoFiscalService = impressoraNaoFiscalService;
        }

        protected override void AdicionarOpcoes()
        {
            // Inserted at ascending indexes 0 to 3, so the four entries keep this order at the
            // head of the list.
            AdicionarOpcaoIdentificacaoPafNfce(0);
            AdicionarOpcaoArqRegistrosPafEcf(1);
            AdicionarOpcaoArqVendasCpfCnpj(2);
            AdicionarOpcaoArqRequisicoesExternas(3);
        }

        protected override void GerarArquivoRegistrosPaf()
        {
            // Navigation to the registers panel happens only when OnlineMsg(false) returns true;
            // otherwise the option does nothing further.
            if (!Service.OnlineMsg(false))
            {
                return;
            }
            Seletor.Selecionar<PainelRegistrosPafNfce>();
        }

        private void AdicionarOpcaoIdentificacaoPafNfce(int posicao = 0)
        {
            // The click goes through the base VerificarEmissor, with IdentificacaoDoPafEcf as the
            // routine to run, instead of selecting the panel directly.
            Lista.Inserir(posicao, ItemMenu
                .Criar()
                .ComIcone(new Impressora())
                .ComDescricao("Identificação do PAF-NFC-e")
                .ComDescricaoDetalhada("Imprimir identificação do programa aplicativo fiscal")
                .ComAcao(() => VerificarEmissor(IdentificacaoDoPafEcf))
                .Build()
                );
        }

        /// <summary>
        /// Overrides the caption the base uses for the registers file option.
        /// </summary>
        public override string TituloOpcaoArquivoRegistrosPaf
        {
            get
            {
                return "Registros do PAF-NFC-e";
            }
        }

        private void IdentificacaoDoPafEcf()
        {
            Seletor.Selecionar<PainelIdentificacaoPafNfce>();
        }
    }
}
