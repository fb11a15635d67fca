/*
 * Adds a service invoice through the shared fiscal-document add form and changes only two points
 * of it. When the configuration's Saida.TransmitirNotaFiscalServico flag is on, the confirmation
 * text asks whether to transmit the electronic service invoice now. Otherwise the base message is
 * used. Boleto printing checking is always enabled for this form.
 */
using MelriRa.Application.Main.Dto.ModuloSaida;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico
{
    public class NotaFiscalServicoFichaAdicionarViewModel : FichaAdicionarDocumentoFiscal<NotaFiscalServicoViewModel, INotaFiscalServicoModuleService>
    {
        public NotaFiscalServicoFichaAdicionarViewModel(IWService service, IAutenticacaoService autenticacaoService,
            INotificacao notificacao, IBoletoProxyService boletoProxyService)
            : base(service, autenticacaoService, notificacao, boletoProxyService)
        {
        }

        protected override string ObterMensagemEfetivacao()
        {
            // The configuration flag is read on each call, so a change in DadosSistema takes
            // effect the next time the message is built.
            if (DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
            {
                return "Deseja transmitir a nota fiscal de serviço eletrônica nesse momento?";
            }

            return base.ObterMensagemEfetivacao();
        }

        /// <summary>
        /// Returns true unconditionally, overriding whatever the base form uses for this check.
        /// </summary>
        protected override bool VerificarImpressaoBoletos => true;
    }
}
