/*
 * Updates a service invoice through the shared fiscal-document update form, adjusting it exactly
 * as the add form does. When Saida.TransmitirNotaFiscalServico is on, the confirmation asks about
 * transmitting the electronic service invoice now. Otherwise the base message stands. The boleto
 * printing check is forced on.
 */
using MelriRa.Application.Main.Dto.ModuloSaida;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico
{
    public class NotaFiscalServicoFichaAtualizarViewModel : FichaAtualizarDocumentoFiscal<NotaFiscalServicoViewModel, INotaFiscalServicoModuleService>
    {
        public NotaFiscalServicoFichaAtualizarViewModel(IWService service, IAutenticacaoService autenticacaoService,
            INotificacao notificacao, IBoletoProxyService boletoProxyService)
            : base(service, autenticacaoService, notificacao, boletoProxyService)
        {
        }
        protected override string ObterMensagemEfetivacao()
        {
            // Same flag and same text as the add form, so both flows prompt identically.
            if (DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
            {
                return "Deseja transmitir a nota fiscal de serviço eletrônica nesse momento?";
            }

            return base.ObterMensagemEfetivacao();
        }

        /// <summary>
        /// Fixed to true, overriding whatever the base form uses for this check.
        /// </summary>
        protected override bool VerificarImpressaoBoletos => true;
    }
}
