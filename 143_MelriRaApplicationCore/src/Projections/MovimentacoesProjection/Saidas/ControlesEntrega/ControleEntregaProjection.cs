/*
 * Maps the delivery-control aggregate between ControleEntregaDto and ControleEntrega, and hands
 * its parts to the item, history and customer projections. Going inward, Morfar takes the company
 * reference and user name as arguments rather than from the DTO, and builds the customer with
 * MorfarCliente and the items with MorfarCollection. Going outward, ProjectedAsDto fills a new DTO
 * from the entity and then passes it to a further ProjectedAsDto overload together with the
 * entity. Several outward fields, such as Situacao, RegistrosEntrega, Historicos and DataInclusao,
 * are never read back by Morfar.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ControlesEntrega
{
    public static class ControleEntregaProjection
    {
        /// <summary>
        /// Returns null for the ControleEntregaDtoNull marker. The empresaReferencia argument goes
        /// through ObjectId.Parse and throws if it is not a valid ObjectId. The user name is taken
        /// from nomeUsuario rather than from the DTO. Id and the referenced-movement fields are
        /// passed to the builder unchanged.
        /// </summary>
        public static ControleEntrega Morfar(this ControleEntregaDto controleEntrega, string empresaReferencia,
            string nomeUsuario)
        {
            return controleEntrega.Is<ControleEntregaDtoNull>()
                ? null
                : FluentFactory<ControleEntregaBuilder>.Init()
                    .SetarCliente(MorfarCliente(controleEntrega.Cliente))
                    .SetarEmpresaReferencia(ObjectId.Parse(empresaReferencia))
                    .SetarNumero(controleEntrega.Numero)
                    .SetarItens(controleEntrega.Itens.MorfarCollection())
                    .SetarAtivo(controleEntrega.Ativo)
                    .SetarId(controleEntrega.Id)
                    .SetarVersao(controleEntrega.Versao)
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarMovimentacoesReferenciadas(controleEntrega.MovimentacoesReferenciadas)
                    .SetarReferenciaMovimentacoesReferenciadas(controleEntrega.ReferenciaMovimentacoesReferenciadas)
                    .SetarResumoFinanceiroMovimentacoesReferenciadas(
                        controleEntrega.ResumoFinanceiroMovimentacoesReferenciadas)
                    .SetarObservacao(controleEntrega.Observacao)
                    .Criar();
        }

        private static Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico MorfarCliente(
            Application.Main.Dto.Cadastros.Pessoas.PessoaDto clienteDto)
        {
            var pessoaHistorico = clienteDto.MorfarPessoaHistorico();
            pessoaHistorico.ToDo<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistoricoBase>(x =>
            {
                x.ProcessarEnderecosEntrega(clienteDto.EnderecosEntrega.MorfarCollectionEnderecoHistorico());
                x.SetarEnderecoCobranca(clienteDto.EnderecoCobranca.MorfarEnderecoHistorico());
                x.SetarEnderecoSelecionado(clienteDto.EnderecoSelecionado.MorfarEnderecoHistorico());
            });
            return pessoaHistorico;
        }

        public static ControleEntregaDto ProjectedAsDto(this ControleEntrega controleEntrega)
        {
            // A null entity yields a ControleEntregaDtoNull marker, which Morfar later maps back
            // to null.
            if (controleEntrega.IsNull()) return new ControleEntregaDtoNull();

            var dto = new ControleEntregaDto()
            {
                Itens = controleEntrega.Itens.ProjectedAsCollectionDto(),
                Numero = controleEntrega.Numero,
                Id = controleEntrega.Id.ToStringEmptyWhenDefault(),
                Cliente = controleEntrega.Cliente.ProjectedPessoaHistoricoAsDto(),
                Ativo = controleEntrega.Ativo,
                Versao = controleEntrega.Versao,
                DataInclusao = controleEntrega.DataInclusao,
                Situacao = controleEntrega.Situacao.ProjectedAsDto(),
                SituacoesDisponiveis = controleEntrega.SituacoesDisponiveis.ProjectedAsCollection(),
                RegistrosEntrega = controleEntrega.RegistrosEntrega.ProjectedAsCollectionDto(controleEntrega.Id
                    .ToStringEmptyWhenDefault()),
                Historicos = controleEntrega.Historicos.ProjectedAsCollectionDto(),
                Historico = controleEntrega.Historico.ProjectedAsDto(),
                Observacao = controleEntrega.Observacao.ToStringEmptyWhenNull(),
                MovimentacoesReferenciadas = controleEntrega.MovimentacoesReferenciadas.ToStringEmptyWhenNull(),
                ReferenciaMovimentacoesReferenciadas =
                    controleEntrega.ReferenciaMovimentacoesReferenciadas.ToStringEmptyWhenNull(),
                ResumoFinanceiroMovimentacoesReferenciadas =
                    controleEntrega.ResumoFinanceiroMovimentacoesReferenciadas.ToStringEmptyWhenNull()
            };
            // The filled DTO goes through another ProjectedAsDto overload that also receives the
            // entity. Its result is cast back to ControleEntregaDto, and that cast throws
            // InvalidCastException if the overload returns another type.
            return (ControleEntregaDto)dto.ProjectedAsDto(controleEntrega);
        }

        public static IEnumerable<ControleEntregaDto> ProjectedAsCollection(
            this IEnumerable<ControleEntrega> entregas)
        {
            // The input is listed once, and the returned projection is a lazy Select that runs
            // ProjectedAsDto again on every enumeration.
            var entregasCollection = entregas.ToListEmptyWhenNull();
            return !entregasCollection.Any()
                ? Enumerable.Empty<ControleEntregaDto>()
                : entregasCollection.Select(ProjectedAsDto);
        }
    }
}
