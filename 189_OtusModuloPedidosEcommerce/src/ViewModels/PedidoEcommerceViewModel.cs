/*
 * Wraps an e-commerce order DTO for display and derives status-driven values from it: a colour per
 * status, the next step in the order flow with its action verb, and the customer's document
 * number. Acao, ProximoStatus and Documento stay unset until ProjectedAsViewModel runs.
 * AtualizarStatus changes only the Dto's status and does not recompute these derived values.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ClienteEnderecosServices.ServiceDto;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.Municipios.Classes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.PedidosEcommerce.ViewModels
{
    public class PedidoEcommerceViewModel : ViewModelDtoBase<PedidoEcommerce>, IViewModelPrincipal, IViewModelTitulo
    {
        public PedidoEcommerceViewModel()
        {

        }

        public PedidoEcommerceViewModel(PedidoEcommerce dto) : base(dto)
        {

        }

        public string CorStatus
        {
            get
            {
                // Black is kept for any status not matched below, including null or an unknown
                // text.
                var cor = "#000000";
                switch (Dto.status)
                {
                    case "Iniciado":
                        cor = "#ffa000";
                        break;
                    case "Aguardando":
                        cor = "#a04400";
                        break;
                    case "Processado":
                        cor = "#8B33A2";
                        break;
                    case "Confirmado":
                        cor = "#0038a8";
                        break;
                    case "Enviado":
                        cor = "#174e7a";
                        break;
                    case "Entregue":
                        cor = "#236026";
                        break;
                    case "Cancelado":
                        cor = "#f44336";
                        break;
                }

                return cor;
            }
        }

        /// <summary>
        /// Follows a fixed chain: Aguardando, Processado, Confirmado, Enviado, Entregue. Iniciado,
        /// Entregue, Cancelado and unknown statuses yield an empty string, meaning there is no
        /// forward step.
        /// </summary>
        private string Proximo()
        {
            if (Dto.status == "Aguardando") return "Processado";
            if (Dto.status == "Processado") return "Confirmado";
            if (Dto.status == "Confirmado") return "Enviado";
            if (Dto.status == "Enviado") return "Entregue";

            return string.Empty;
        }

        /// <summary>
        /// Maps a target status to its action verb, for example "Enviado" to "Enviar". Cancelado
        /// only gets a verb when it is passed in directly, since Proximo never returns it.
        /// </summary>
        private string ObterAcaoStatus(string status)
        {
            if (status == "Processado") return "Processar";
            if (status == "Confirmado") return "Confirmar";
            if (status == "Enviado") return "Enviar";
            if (status == "Entregue") return "Entregar";
            if (status == "Cancelado") return "Cancelar";

            return string.Empty;
        }

        public string Acao { get; set; }

        public string ProximoStatus { get; set; }

        public string Documento { get; set; }

        public override void ProjectedAsViewModel()
        {
            // ProximoStatus must be set before Acao, which is derived from it. For example,
            // Aguardando gives Processado, then Processar. An empty next status gives an empty
            // action.
            ProximoStatus = Proximo();
            Acao = ObterAcaoStatus(ProximoStatus);
            // Uses cnpj when it is present and falls back to cpf when cnpj is null or empty. This
            // requires Dto.usuario to be non-null.
            Documento = string.IsNullOrEmpty(Dto.usuario.cnpj) ? Dto.usuario.cpf : Dto.usuario.cnpj;
        }

        public string ToTituloLista()
        {
            return "Pedidos";
        }

        public string ToTituloFicha()
        {
            return "Pedido";
        }

        public IFormulario CriarFormulario()
        {
            // The form receives the same Dto this view model wraps.
            return new PedidoEcommerceFormulario(Dto);
        }

        public void SetarStatusAtualizacao(string status)
        {
            Dto.SetarStatusAtualizacao(status);
        }

        public PedidoEcommerce AtualizarStatus(PedidoEcommercePut pedidoEcommercePut)
        {
            // Only the status is taken from the put payload.
            Dto.status = pedidoEcommercePut.status;
            return Dto;
        }
    }
}
