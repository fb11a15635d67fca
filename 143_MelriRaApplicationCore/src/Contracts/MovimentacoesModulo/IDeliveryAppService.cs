/*
 * Declares the delivery contract on top of updating MovimentacaoDto records. It covers
 * initialising a delivery, adding and updating EntregaDeliveryDto entries, listing them by
 * situacao, effecting the movimentacao and setting delivery states. The Setar methods are
 * synchronous void calls keyed by a movimentacao id string. Only SetarSaiuEntrega and
 * SetarConcluido take the entregador PessoaDto, and only SetarCancelado takes a motivo.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IDeliveryAppService : IAtualizarMovimentacaoEmpresaAppService<MovimentacaoDto>
    {
        Task<DeliveryDto> ObterDadosInicializacaoDeliveryAsync(string idPessoa, IUsuarioIdentity usuarioIdentity);

        Task<DeliveryDto> ObterNovaMovimentacaoAsync(IUsuarioIdentity usuarioIdentity);

        Task AdicionarEntregaAsync(EntregaDeliveryDto entregaDto, IUsuarioIdentity usuarioIdentity);

        Task AtualizarEntregaAsync(EntregaDeliveryDto entregaDto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// situacao is a plain int, combined with a PesquisaDto for the search terms.
        /// </summary>
        Task<IEnumerable<EntregaDeliveryDto>> ObterEntregasPorSituacaoAsync(int situacao, PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity);

        Task<MovimentacaoDto> EfetivarAsync(MovimentacaoDto movimentacaoDto, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<PessoaDto>> ObterEntregadoresAsync();

        void SetarSaiuEntrega(string movimentacaoId, PessoaDto entregador, IUsuarioIdentity usuarioIdentity);

        void SetarConcluido(string movimentacaoId, PessoaDto entregador, IUsuarioIdentity usuarioIdentity);

        void SetarAguardando(string movimentacaoId, IUsuarioIdentity usuarioIdentity);

        void SetarCancelado(string movimentacaoId, string motivo, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// This method and ObterDeliveries take an explicit idEmpresa string instead of an
        /// IUsuarioIdentity.
        /// </summary>
        Task<MovimentacaoDto> ObterDavPorNumeroEntrega(long numeroEntrega, string idEmpresa);

        long ProximoNumeroDeliveryRestaurante(IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<EntregaDeliveryDto>> ObterDeliveries(string idEmpresa, long[] numeros);
    }
}
