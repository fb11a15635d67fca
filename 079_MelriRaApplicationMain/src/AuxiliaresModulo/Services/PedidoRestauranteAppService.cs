using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Implementação da classe <see cref="IPedidoRestauranteAppService"/>
    /// </summary>
    public class PedidoRestauranteAppService : IPedidoRestauranteAppService
    {
        private readonly IRepositoryBaseWrite<ItemPedidoRestauranteBase> _itemPedidoRepositoryWrite;
        private readonly IRepositoryRead<ItemPedidoRestauranteBase> _itemPedidoRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IEventPublisher _eventPublisher;

        /// <summary>
        /// Inicializa nova instancia de <see cref="PedidoRestauranteAppService"/>
        /// </summary>
        /// <param name="itemPedidoRepositoryWrite">Contrato de repositório de operações de escrita de itens de pedido</param>
        /// <param name="itemPedidoRepositoryRead">Contrato de repositório de operações de leitura de itens de pedido</param>
        /// <param name="impressoraRepositoryRead">Contrato de repositório de operações de leitura de impressora</param>
        /// <param name="pessoaRepositoryRead">Contrato de repositório de operações de leitura de pessoa</param>
        /// <param name="eventPublisher">Publicador de evento</param>
        public PedidoRestauranteAppService(IRepositoryBaseWrite<ItemPedidoRestauranteBase> itemPedidoRepositoryWrite,
            IRepositoryRead<ItemPedidoRestauranteBase> itemPedidoRepositoryRead,
            IRepositoryRead<Impressora> impressoraRepositoryRead,
            IRepositoryRead<Pessoa> pessoaRepositoryRead,
            IEventPublisher eventPublisher)
        {
            _itemPedidoRepositoryWrite = itemPedidoRepositoryWrite;
            _itemPedidoRepositoryRead = itemPedidoRepositoryRead;
            _impressoraRepositoryRead = impressoraRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// Método responsável por obter os pedidos por empresa e ambiente de produção
        /// </summary>
        /// <param name="idEmpresa">Identificador da empresa</param>
        /// <param name="ambienteProducaoReferencia">Identificador do ambiente de produção</param>
        /// <returns>coleção de tarefas de itens de pedido</returns>
        public async Task<IEnumerable<ItemPedidoRestauranteDto>> ObterPedidos(string idEmpresa, string ambienteProducaoReferencia)
        {
            // Unlike ObterPedidosApi, this has no try block, so repository or parsing failures
            // reach the caller as exceptions.
            return await ObterPedidosNaoEntregues(idEmpresa, ambienteProducaoReferencia);
        }

        /// <summary>
        /// Método responsável por obter os pedidos por empresa e ambiente de produção
        /// </summary>
        /// <param name="idEmpresa">Identificador da empresa</param>
        /// <param name="ambienteProducaoReferencia">Identificador do ambiente de produção</param>
        /// <returns>retorna dados com coleção de pedidos</returns>
        public async Task<ApiData<IEnumerable<ItemPedidoRestauranteDto>>> ObterPedidosApi(string idEmpresa, string ambienteProducaoReferencia)
        {
            ApiData<IEnumerable<ItemPedidoRestauranteDto>> result = new ApiData<IEnumerable<ItemPedidoRestauranteDto>>();

            // Errors are turned into ApiData.Exception so the API answers with the message rather
            // than failing. Data then stays unset.
            try
            {
                result.Data = await ObterPedidosNaoEntregues(idEmpresa, ambienteProducaoReferencia);
            }
            catch (Exception ex)
            {
                // Only the message is kept; the stack trace and inner exceptions are dropped.
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Método responsável por obter os pedidos por empresa e ambiente de produção
        /// </summary>
        /// <param name="idEmpresa">Identificador da empresa</param>
        /// <param name="ambienteProducaoReferencia">Identificador do ambiente de produção</param>
        /// <returns>coleção de tarefas de itens de pedido.</returns>
        private async Task<IEnumerable<ItemPedidoRestauranteDto>> ObterPedidosNaoEntregues(string idEmpresa, string ambienteProducaoReferencia)
        {
            //ambientes de produção
            var specification = ItemPedidoRestauranteSpecifications
                .NaoEntregue(ItemPedidoRestauranteSpecifications.NaoCancelado(
                    EntityBaseEmpresaSpecification<ItemPedidoRestauranteBase>.PorEmpresa(idEmpresa)));

            //Caso seja não seja informado um ambiente de produção, então o sistema irá buscar todos os pedidos da empresa
            if (!String.IsNullOrEmpty(ambienteProducaoReferencia))
                specification = ItemPedidoRestauranteSpecifications.PorAmbienteProducao(specification, HelperObjectId.TryParseReferencia(ambienteProducaoReferencia));

            // Only items that are neither delivered nor cancelled and that belong to the company
            // are returned. When an area was given, they are also limited to that area.
            var itensBase = await _itemPedidoRepositoryRead.FindAsync(specification);

            //Obtém as impressoras dos itens de pedido
            List<ObjectId> impressorasIds = HelperIEnumerable.ToListEmptyWhenNull(itensBase.Select(i => i.ImpressoraReferencia)
                .Concat(itensBase.Select(i => i.ImpressoraProdutoReferencia))
                .Distinct());

            // Each item can point to its own printer and to its product's printer. Both ids go
            // into one distinct list so each printer is loaded once.
            var impressoras = _impressoraRepositoryRead.GetIn(x => x.Id, impressorasIds);

            //Obtém os garçons dos itens de pedido
            var garcons = _pessoaRepositoryRead.GetIn(x => x.Id, HelperIEnumerable.ToListEmptyWhenNull(itensBase.OfType<ItemPedidoRestaurante>()
                .Select(i => i.GarcomReferencia)
                .Distinct()));

            //Retorna as tarefas de itens de pedido
            return ItemPedidoRestauranteProjection.ProjectAsCollectionDto(itensBase, impressoras, garcons);
        }

        /// <summary>
        /// Método responsável por alterar a situação do item do pedido para pedido preparado
        /// </summary>
        /// <param name="idEmpresa">Identificador da empresa</param>
        /// <param name="nomeUsuario">Nome do usuário</param>
        /// <param name="itens">Coleção de itens para alterar situação</param>
        /// <param name="situacao">Situação para alterar</param>
        /// <returns>coleção de tarefas de itens de pedido</returns>
        public async Task<IEnumerable<ItemPedidoRestauranteDto>> AlterarSituacao(string idEmpresa, string nomeUsuario, IEnumerable<ItemPedidoRestauranteDto> itens, SituacaoItemPedidoRestaurante situacao)
        {
            // The table/account number comes from the first DTO only, so every item sent is
            // assumed to belong to the same table. An empty collection makes FirstOrDefault return
            // null and the call throws.
            var itensUpdate = await AlterarSituacao(itens.Select(x => x.Id),
                situacao,
                idEmpresa,
                nomeUsuario,
                itens.FirstOrDefault().NumeroMesaConta);

            //Obtém as impressoras dos itens de pedido
            List<ObjectId> impressorasIds = HelperIEnumerable.ToListEmptyWhenNull(itensUpdate.Select(i => i.ImpressoraReferencia)
                .Concat(itensUpdate.Select(i => i.ImpressoraProdutoReferencia))
                .Distinct());

            // Printers and waiters are loaded for the updated items only, not for the whole
            // open-order list.
            var impressoras = _impressoraRepositoryRead.GetIn(x => x.Id, impressorasIds);

            //Obtém os garçons dos itens de pedido
            var garcons = _pessoaRepositoryRead.GetIn(x => x.Id, HelperIEnumerable.ToListEmptyWhenNull(itensUpdate.OfType<ItemPedidoRestaurante>()
                .Select(i => i.GarcomReferencia)
                .Distinct()));

            //Retorna as tarefas de itens de pedido
            return ItemPedidoRestauranteProjection.ProjectAsCollectionDto(itensUpdate, impressoras, garcons);
        }

        /// <summary>
        /// Método responsável por alterar a situação do item do pedido para pedido preparado
        /// </summary>
        /// <param name="idEmpresa">Identificador da empresa</param>
        /// <param name="nomeUsuario">Nome do usuário</param>
        /// <param name="itensJson">string json com coleção de itens com situação preenchida</param>
        /// <returns>retorna dados da operação realizada</returns>
        public async Task<ApiData<bool>> AlterarSituacao(string idEmpresa, string nomeUsuario, string itensJson, SituacaoItemPedidoRestaurante situacao)
        {
            ApiData<bool> result = new ApiData<bool>();

            try
            {
                // Malformed JSON throws inside the try, so the caller gets ApiData with Exception
                // set and Data left false.
                var itens = new JavaScriptSerializer().Deserialize<IEnumerable<ItemPedidoRestauranteDto>>(itensJson);

                // Same first-item rule for the table/account number. Here any exception, including
                // one from an empty list, is caught below and returned as a message instead of
                // thrown.
                var itemUpdate = await AlterarSituacao(itens.Select(x => x.Id),
                    situacao,
                    idEmpresa,
                    nomeUsuario,
                    itens.FirstOrDefault().NumeroMesaConta);

                // Set only after the update, the event and the notice have all completed. Any
                // earlier failure leaves it false.
                result.Data = true;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Método responsável por alterar a situação do item do pedido para pedido preparado
        /// </summary>
        /// <param name="itensIds">coleção de itens de pedido para alterar a situação</param>
        /// <param name="situacao">Situação para alterar o item de pedido</param>
        /// <param name="idEmpresa">Identificador da empresa</param>
        /// <param name="nomeUsuario">Nome do usuario</param>
        /// <param name="numeroMesaConta">Mesa</param>
        /// <returns>coleção de itens de pedido</returns>
        private async Task<IEnumerable<ItemPedidoRestauranteBase>> AlterarSituacao(IEnumerable<string> itensIds, SituacaoItemPedidoRestaurante situacao, string idEmpresa, string nomeUsuario, long numeroMesaConta)
        {
            //Obtém os itens de pedidos
            var specification = ItemPedidoRestauranteSpecifications.PorItens(EntityBaseEmpresaSpecification<ItemPedidoRestauranteBase>
                .PorEmpresa(idEmpresa), itensIds.Select(i => HelperObjectId.TryParseReferencia(i)));

            // The filter includes the company, so ids of another company or ids that fail to parse
            // match nothing. The result may be smaller than itensIds, and only what was found is
            // changed and returned.
            var itensBase = await _itemPedidoRepositoryRead.FindAsync(specification);

            // Status changes are applied in memory first. They are persisted together by the
            // single UpdateAsync call that follows.
            foreach (ItemPedidoRestauranteBase itemBase in itensBase)
                itemBase.AlterarSituacao(nomeUsuario, situacao);

            //Atualiza os itens no repositório
            await _itemPedidoRepositoryWrite.UpdateAsync(itensBase);

            //Dispara evento para notificar o concentrador sobre atualização no pedido
            _eventPublisher.Publish(new AtualizarItensPedidosRequest(idEmpresa));

            // This runs after the write and the concentrator event, so the waiter is told only
            // about a status already stored.
            NotificarPedido(itensBase, situacao, numeroMesaConta);

            // Returns the same entities that were changed, so the caller projects the new status
            // without reading them again.
            return itensBase;
        }

        /// <summary>
        /// Método responsável por notificar o pedido
        /// </summary>
        /// <param name="itens">Coleção de itens de pedidos</param>
        /// <param name="situacao">Situação para notificar pedido</param>
        /// <param name="numeroMesaConta">Identificador do mesa/conta</param>
        protected void NotificarPedido(IEnumerable<ItemPedidoRestauranteBase> itens, SituacaoItemPedidoRestaurante situacao, long numeroMesaConta)
        {
            //define a mensagem a ser notificada quando pedido estiver pronto
            if(situacao == SituacaoItemPedidoRestaurante.Preparado)
            {
                // Only the Preparado status produces a notice, and only one per call however
                // many items changed. Its id and company come from the first item, so the caller
                // must have found at least one item.
                var notificacaoMensagem = new NotificacaoMensagem(itens.FirstOrDefault().Id.ToString(),
                    "Painel de pedidos",
                    "Pedido pronto",
                    $"Pedido pronto - Mesa/conta {numeroMesaConta}",
                    DateTime.Now,
                    itens.FirstOrDefault().EmpresaReferencia.ToString(),
                    TipoMensagemNotificacao.CartaoCreditoCobranca);

                //Dispara o envio da mensagem notificada ao garçom
                _eventPublisher.Publish(new MensagemRequest(notificacaoMensagem));
            }
        }
    }
}
