/*
 * Converts ValePresente entities to ValePresenteDto and back. The purchaser Pessoa is passed in
 * separately rather than read from the vale. For a sequence, each vale's purchaser is found by
 * matching Pessoa.Id to AdquirenteId. Nested parts such as efetivação, movimentação, quitação,
 * cancelamento and the receipt's parcels go through their own projections. Morfar rebuilds the
 * parcels with PagamentoRecebimentoProjection, wraps them in an IPagamentoRecebimento, and then
 * assembles the vale with ValePresenteFactory.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ValesPresente
{
    public static class ValePresenteProjection
    {
        public static ValePresenteDto ProjectedAsDto(this ValePresente obj, Pessoa pessoa)
        {
            if (!obj.IsNull())
            {
                // The parcels come from obj.Recebimento.Parcelas. Id, Documento, ContraVale and
                // ValeOrigem are written as empty strings when null or default.
                var dto = new ValePresenteDto
                {
                    Id = obj.Id.ToStringEmptyWhenDefault(),
                    Valor = obj.Valor,
                    NomeUsuario = obj.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                    Efetivacao = obj.Efetivacao.ProjectedAsDto(),
                    Movimentacao = obj.Movimentacao.ProjectedAsDto(),
                    Quitacao = obj.Quitacao.ProjectedAsDto(),
                    Cancelamento = obj.Cancelamento.ProjectedAsDto(),
                    DataInclusao = obj.DataInclusao,
                    Adquirente = pessoa.ProjectedAsDto(),
                    Ativo = obj.Ativo,
                    Versao = obj.Versao,
                    Parcelas = obj.Recebimento.Parcelas.ProjectedAsCollectionDto(),
                    Documento = obj.Documento.ToStringEmptyWhenNull(),
                    ContraVale = obj.ContraValeCriado.ToStringEmptyWhenNull(),
                    ValeOrigem = obj.ValeOrigem.ToStringEmptyWhenNull(),
                };
                // The built DTO is passed with obj to another ProjectedAsDto overload. Its result
                // is cast back to ValePresenteDto, and the cast throws if that overload returns
                // some other type.
                return (ValePresenteDto)dto.ProjectedAsDto(obj);
            }
            return new ValePresenteDtoNull();
        }

        public static IEnumerable<ValePresenteDto> ProjectedAsCollectionDto(this IEnumerable<ValePresente> objs, IEnumerable<Pessoa> pessoas)
        {
            var objetos = objs.ToListEmptyWhenNull();
            if (!objetos.Any()) return Enumerable.Empty<ValePresenteDtoNull>();
            // FirstOrDefault gives null when no person has a matching Id, and that null is handed
            // to ProjectedAsDto as pessoa. Each vale scans the whole pessoas sequence.
            return objetos.Select(valePresente => valePresente.ProjectedAsDto(pessoas.FirstOrDefault(pessoa => pessoa.Id.Equals(valePresente.AdquirenteId))));
        }

        public static ValePresente Morfar(this ValePresenteDto dto, PessoaDto empresa, string nomeUsuario, Financeiro financeiro)
        {
            // The parcels are built before the null-object check. They use the DTO's parcels,
            // inclusion date and purchaser, together with the given company, user name and
            // financial settings.
            var parcelas = PagamentoRecebimentoProjection.MorfarParcelaRecebimentoAguardandoCollection(dto.Parcelas, dto.DataInclusao, dto.Adquirente, empresa, nomeUsuario, financeiro).ToListEmptyWhenNull();
            // The parcels list becomes the vale's Recebimento through the fluent
            // PagamentoRecebimentoFactory.
            IPagamentoRecebimento recebimento = FluentFactory<PagamentoRecebimentoFactory>.Init().SetarParcelas(parcelas).Criar();
            if (!dto.Is<ValePresenteDtoNull>())
            {
                // Documento uses IsEmptyUseNull, while ContraVale and ValeOrigem use
                // ToStringEmptyWhenNull. The purchaser DTO is converted with Morfar(false), and
                // only the company's Id is stored. Id, Ativo and Versao come straight from the
                // DTO.
                var valePresente = FluentFactory<ValePresenteFactory>.Init()
                    .SetarValor(dto.Valor)
                    .SetarAdiquirente(dto.Adquirente.Morfar(false))
                    .SetarEmpresaReferencia(empresa.Id)
                    .SetarNomeUsuario(nomeUsuario.ToStringEmptyWhenNull())
                    .SetarRecebimento(recebimento)
                    .SetarDocumento(dto.Documento.IsEmptyUseNull())
                    .SetarContraValeCriado(dto.ContraVale.ToStringEmptyWhenNull())
                    .SetarValeOrigem(dto.ValeOrigem.ToStringEmptyWhenNull())
                    .SetarId(dto.Id)
                    .SetarAtivo(dto.Ativo)
                    .SetarVersao(dto.Versao)
                    .Criar();
                return valePresente;
            }
            // A null-object DTO maps to null.
            return null;
        }
    }
}
