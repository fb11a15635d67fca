/*
 * Extends the commercial entry settings with three purchase-order choices: an email template, a
 * WhatsApp message template and a movement sequence. Each choice is wrapped in a selection view
 * model that opens a named list view. ProjectedAsViewModel builds these selections from the loaded
 * configuration's Entrada section before handing off to the base. AtualizarDto copies the chosen
 * items back into a ConfiguracaoDto before delegating the rest. AtualizarDto reads all three
 * selections without null checks, so ProjectedAsViewModel must run first.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Configuracoes.Validacoes;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class EntradaVersaoGerencialViewModel : EntradaVersaoComercialViewModel
    {
        #region Constructors

        public EntradaVersaoGerencialViewModel(ConfiguracaoDto dto)
            : base(dto)
        {
        }

        #endregion Constructors

        #region Propriedades

        public SelecaoViewModel<EmailModeloDto> ModeloEmailPedidoCompra
        {
            get { return GetProperty(() => ModeloEmailPedidoCompra); }
            set { SetProperty(() => ModeloEmailPedidoCompra, value); }
        }

        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemPedidoCompra
        {
            get { return GetProperty(() => ModeloMensagemPedidoCompra); }
            set { SetProperty(() => ModeloMensagemPedidoCompra, value); }
        }

        public SelecaoViewModel<SequenciaMovimentacaoDto> SequenciaMovimentacaoPedidoCompra
        {
            get { return GetProperty(() => SequenciaMovimentacaoPedidoCompra); }
            set { SetProperty(() => SequenciaMovimentacaoPedidoCompra, value); }
        }

        #endregion

        #region Override methods/properties

        public override void ProjectedAsViewModel()
        {
            this.SequenciaMovimentacaoPedidoCompra = new SelecaoViewModel<SequenciaMovimentacaoDto>(Dto.Entrada.SequenciaMovimentacaoPedidoCompra, "SequenciaMovimentacaoListaView");
            // The extra parameter narrows the sequence list view to purchase-order sequences; the
            // other two selections open their lists with no parameters.
            this.SequenciaMovimentacaoPedidoCompra.SelecaoCommandParameter.Parametros.Add("SequenciaMovimentacao", TipoSequenciaMovimentacao.PedidoCompra);

            this.ModeloEmailPedidoCompra = new SelecaoViewModel<EmailModeloDto>(Dto.Entrada.ModeloEmailPedidoCompra, "EmailModeloListaView");
            this.ModeloMensagemPedidoCompra = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Entrada.ModeloMensagemPedidoCompra, "MensagemWhatsappModeloListaView");
            
            // The subclass selections are filled before the base projection runs.
            base.ProjectedAsViewModel();
        }
        /// <summary>
        /// Fixed at true here, so the purchase-order email template choice is always shown for this
        /// version.
        /// </summary>
        public override bool VisualizarModeloEmailPedidoCompra
        {
            get { return true; }
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            var config = dto as ConfiguracaoDto;
            // A dto that is not a ConfiguracaoDto makes the method return without writing
            // anything, base fields included.
            if (HelperObject.IsNull(config))
            {
                return;
            }
            config.Entrada.ModeloEmailPedidoCompra = this.ModeloEmailPedidoCompra.Dto;
            config.Entrada.ModeloMensagemPedidoCompra = this.ModeloMensagemPedidoCompra.Dto;
            config.Entrada.SequenciaMovimentacaoPedidoCompra = this.SequenciaMovimentacaoPedidoCompra.Dto;

            // The base receives the cast local, so it updates the same object whose Entrada fields
            // were just set.
            base.AtualizarDto(ref config);
        }
        #endregion Override methods/properties
    }
}
