/*
 * Checks that the stock records items draw from can cover the quantities the items request. The
 * three public entry points take NFe item DTOs, document items with partial-import entries, or
 * stored forecast documents loaded by id, and all of them pass into Validar. Validar groups items
 * by stock record and dispatches on the record's kind: grade, lot and serial records are checked
 * per sub-item, while normal records are checked against a summed quantity. A user permission read
 * once per call goes down to every check, along with a flag that only the id-based path sets to
 * false. Failures are rethrown prefixed with the product description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Holds only read repositories set in the constructor and no other state, so each call works
    /// only on the data it loads itself.
    /// </summary>
    public class ValidacaoEstoqueAppService : IValidacaoEstoqueAppService
    {
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<Estoque> _estoqueRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;

        public ValidacaoEstoqueAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IRepositoryRead<Estoque> estoqueRepositoryRead,
            IUsuarioRepositoryRead usuarioRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _estoqueRepositoryRead = estoqueRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
        }

        /// <summary>
        /// Converts the DTOs through ItemProjection and keeps only product items. It validates
        /// without partial-import entries, so movement quantities come from the items themselves.
        /// </summary>
        public void ValidarQuantidadeSaldoEstoqueNfe(IEnumerable<ItemDto> itensDto,
            string nomeUsuario,
            string idEmpresa)
        {
            var itens = ItemProjection
                .MorfarCollection(itensDto)
                .OfType<IItemDocumentoAuxiliarProduto>();

            Validar(itens, nomeUsuario, idEmpresa, Enumerable.Empty<ItemImportacaoParcial>());
        }

        /// <summary>
        /// Lets the caller pass partial-import entries. For any stock record that has such entries,
        /// their ObterEstoqueImportar movements replace the items' own movements in the check.
        /// </summary>
        public void ValidarQuantidadeSaldoEstoque(IEnumerable<IItemDocumentoAuxiliarProduto> itens, string nomeUsuario,
            string idEmpresa, IEnumerable<ItemImportacaoParcial> itensImportacaoParcial)
        {
            Validar(itens, nomeUsuario, idEmpresa, itensImportacaoParcial);
        }

        /// <summary>
        /// validarSaldo defaults to true and is only handed through to ValidarQuantidadeFaturar.
        /// ValidarQuantidadeEstoque is the one caller that passes false.
        /// </summary>
        private void Validar(IEnumerable<IItemDocumentoAuxiliarProduto> itens,
            string nomeUsuario, string idEmpresa, IEnumerable<ItemImportacaoParcial> itensImportacaoParcial,
            bool validarSaldo = true)
        {
            // An empty item list returns before any repository is queried, so no user or stock
            // lookup happens.
            if (!itens.Any()) return;

            var usuario = _usuarioRepositoryRead.PorNome(nomeUsuario);

            // Fetches the stock records for every item in one query, cancelled items included.
            // Records are matched to groups by Id further down.
            var estoques = _estoqueRepositoryRead.GetIn(x => x.Id, itens.Select(x => x.EstoqueMovimentacao.Id));

            // Drops cancelled items and items whose fiscal operation does not move stock, then
            // groups the rest by stock record id. Items on the same record are checked together:
            // quantities 3 and 2 on one normal record are validated as 5.
            var itensAgrupadosPorEstoque = from item in itens
                where (!item.Cancelado && item.OperacaoFiscal.MovimentaEstoque)
                group item by item.EstoqueMovimentacao.Id
                into itemEstoque
                select itemEstoque;

            // Read once per call and shared by all groups. A user not found by name yields false.
            var podeVenderComSaldoNegativoMasQuantidadeSuficiente =
                PodeVenderComSaldoNegativoMasQuantidadeSuficiente(idEmpresa, usuario);

            // Groups partial-import entries by the id of their available stock, so each grouping
            // can be matched to the item group with the same key.
            var estoqueImportacaoParcialId = itensImportacaoParcial.GroupBy(g => g.EstoqueDisponivel.Id);

            foreach (var itemEstoque in itensAgrupadosPorEstoque)
            {
                try
                {
                    // estoqueCadastro is null when no loaded record has the group's id.
                    var estoqueCadastro = estoques.FirstOrDefault(estoque => estoque.Id == itemEstoque.Key);

                    var estoqueMovimentacao = itemEstoque.Select(x => x.EstoqueMovimentacao)
                        .ToListEmptyWhenNull();

                    // Holds at most one grouping, since GroupBy keys are distinct. It is empty
                    // when no partial-import entry points at this stock.
                    var estoqueMovimentacaoImportacaoParcial = estoqueImportacaoParcialId
                        .Where(x => x.Key == itemEstoque.Key)
                        .ToListEmptyWhenNull();

                    estoqueCadastro.ToDo<EstoqueGrade>(grade =>
                    {
                        var itemEstoqueGrade = ObterItensEstoqueMovimentacao(
                            estoqueMovimentacao.OfType<EstoqueBaseMovimentacao>(),
                            estoqueMovimentacaoImportacaoParcial);

                        ValidarGrade(grade.Itens.OfType<IItemEstoqueGrade>(),
                            itemEstoqueGrade,
                            podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
                    });

                    estoqueCadastro.ToDo<EstoqueLote>(lote =>
                    {
                        var itemEstoqueLote = ObterItensEstoqueMovimentacao(
                            estoqueMovimentacao.OfType<EstoqueBaseMovimentacao>(),
                            estoqueMovimentacaoImportacaoParcial);

                        ValidarLote(lote.Itens.OfType<IItemEstoqueLote>(),
                            itemEstoqueLote,
                            podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
                    });

                    estoqueCadastro.ToDo<EstoqueSerial>(serial =>
                    {
                        var itemEstoqueGrade = ObterItensEstoqueMovimentacao(
                            estoqueMovimentacao.OfType<EstoqueBaseMovimentacao>(),
                            estoqueMovimentacaoImportacaoParcial);

                        ValidarSerial(serial.Itens.OfType<ItemEstoqueSerial>(),
                            itemEstoqueGrade,
                            podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
                    });

                    // Records that are not of the normal kind stop here, after the typed handling
                    // above, and skip the total-quantity check.
                    if (!estoqueCadastro.IsNormal)
                        continue;

                    // When partial-import entries exist for this record, their movements replace
                    // the items' movements entirely rather than being added to them.
                    if (estoqueMovimentacaoImportacaoParcial.Any())
                    {
                        estoqueMovimentacao =
                            estoqueMovimentacaoImportacaoParcial.SelectMany(x =>
                                x.Select(y => y.ObterEstoqueImportar())).ToListEmptyWhenNull();
                    }

                    ValidarNormal(estoqueMovimentacao, estoqueCadastro,
                        podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
                }
                catch (Exception ex)
                {
                    // The message names the first item's product followed by the caught message.
                    // Only the caught message text is carried into the new exception.
                    throw new Exception(string.Format("{0} com {1}",
                        itemEstoque.FirstOrDefault().ProdutoServico.Descricao,
                        ex.Message));
                }
            }
        }

        /// <summary>
        /// Flattens the Lista of each movement into stock sub-items. When partial-import groupings
        /// are present, the items' own movements are ignored. The sub-items then come only from the
        /// ObterEstoqueImportar results that are EstoqueBaseMovimentacao.
        /// </summary>
        private static IEnumerable<IItemEstoque> ObterItensEstoqueMovimentacao(
            IEnumerable<EstoqueBaseMovimentacao> estoqueMovimentacao,
            IReadOnlyCollection<IGrouping<ObjectId, ItemImportacaoParcial>> estoqueImportacaoParcial)
        {
            var itemEstoque = estoqueMovimentacao.SelectMany(x => x.Lista);

            if (!estoqueImportacaoParcial.Any()) return itemEstoque;

            itemEstoque = estoqueImportacaoParcial.SelectMany(x =>
                    x.Select(y => y.ObterEstoqueImportar()))
                .OfType<EstoqueBaseMovimentacao>()
                .SelectMany(x => x.Lista);

            return itemEstoque;
        }

        /// <summary>
        /// For each lot sub-item with a positive quantity, finds the catalogue lot with the same Id
        /// and validates that quantity against it. Zero and negative quantities are filtered out. A
        /// sub-item whose Id matches no catalogue lot is skipped by the null-conditional call.
        /// </summary>
        private static void ValidarLote(IEnumerable<IItemEstoqueLote> itensEstoqueCadastro,
            IEnumerable<IItemEstoque> itensEstoqueMovimentacao, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente,
            bool validarSaldo)
        {
            foreach (var estoqueMovimentacao in
                itensEstoqueMovimentacao.Where(x => x.Quantidade > 0).OfType<IItemEstoqueLote>())
            {
                itensEstoqueCadastro.FirstOrDefault(g => g.Id.Equals(estoqueMovimentacao.Id))
                    ?.ValidarQuantidadeFaturar(estoqueMovimentacao.Quantidade,
                        podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
            }
        }

        /// <summary>
        /// Same matching as ValidarLote, applied to grade sub-items and grade catalogue entries.
        /// </summary>
        private static void ValidarGrade(IEnumerable<IItemEstoqueGrade> itensEstoqueCadastro,
            IEnumerable<IItemEstoque> itensEstoqueMovimentacao,
            bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo)
        {
            foreach (var estoqueMovimentacao in
                itensEstoqueMovimentacao.Where(x => x.Quantidade > 0).OfType<IItemEstoqueGrade>())
            {
                itensEstoqueCadastro.FirstOrDefault(g => g.Id.Equals(estoqueMovimentacao.Id))
                    ?.ValidarQuantidadeFaturar(estoqueMovimentacao.Quantidade,
                        podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
            }
        }

        /// <summary>
        /// Filters on Quantidade like the other kinds. What it validates against the matching
        /// catalogue serial is the sub-item's QuantidadeReservada.
        /// </summary>
        private static void ValidarSerial(IEnumerable<ItemEstoqueSerial> itensEstoqueCadastro,
            IEnumerable<IItemEstoque> itensEstoqueMovimentacao,
            bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo)
        {
            foreach (var estoqueMovimentacao in
                itensEstoqueMovimentacao.Where(x => x.Quantidade > 0).OfType<ItemEstoqueSerial>())
            {
                itensEstoqueCadastro.FirstOrDefault(g => g.Id.Equals(estoqueMovimentacao.Id))
                    ?.ValidarQuantidadeFaturar(estoqueMovimentacao.QuantidadeReservada,
                        podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
            }
        }

        /// <summary>
        /// Sums the quantities of all movements for the record and validates the total once. An
        /// empty list sums to 0, and a null record skips the check.
        /// </summary>
        private static void ValidarNormal(IEnumerable<EstoqueMovimentacao> itemEstoque, Estoque estoqueCadastro,
            bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo)
        {
            decimal quantidadeTotalItensEstoque = itemEstoque.Sum(item => item.Quantidade);

            estoqueCadastro?.ValidarQuantidadeFaturar(quantidadeTotalItensEstoque,
                podeVenderComSaldoNegativoMasQuantidadeSuficiente, validarSaldo);
        }

        /// <summary>
        /// True only when a user exists and, for the given company, holds the right looked up by a
        /// fixed code within the module looked up by a fixed code.
        /// </summary>
        private static bool PodeVenderComSaldoNegativoMasQuantidadeSuficiente(string idEmpresa, UsuarioBase usuario)
        {
            return usuario.IsNotNull() && usuario.TestarDireito(idEmpresa, Modulos.ObterPorCodigo(42),
                Direitos.ObterDireitoPorCodigo(31));
        }

        /// <summary>
        /// Loads movements by id and keeps only DocumentoAuxiliarPrevisao documents, since OfType
        /// drops other types. It takes their product items and validates with validarSaldo false
        /// and no partial-import entries.
        /// </summary>
        public void ValidarQuantidadeEstoque(IEnumerable<string> movimentacoesIds,
            string nomeUsuario, string idEmpresa)
        {
            // Each id is parsed with HelperObjectId.TryParseReferencia before it is used in the
            // query.
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id,
                movimentacoesIds.Select(id => HelperObjectId.TryParseReferencia(id)))
                .OfType<DocumentoAuxiliarPrevisao>();

            var itens = movimentacoes.SelectMany(movimentacao =>
                movimentacao.Itens.OfType<IItemDocumentoAuxiliarProduto>());

            Validar(itens, nomeUsuario, idEmpresa, Enumerable.Empty<ItemImportacaoParcial>(), false);
        }
    }
}
