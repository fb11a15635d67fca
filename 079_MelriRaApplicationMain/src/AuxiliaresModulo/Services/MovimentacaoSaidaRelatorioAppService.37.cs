/*
 * Builds a report of authorized movements that have cashback debits. Cashback debit items are
 * selected by the date range encoded in their ObjectIds, optionally for one person. The movements
 * they reference are loaded and kept only when authorized, and optionally only when one of their
 * product items has the given seller. Each remaining movement becomes one row, and the debit items
 * fetched first also supply each row's cashback total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.ParametrosAgg.Repositories;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Domain.Main.Aggregates.IndicadoresAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Both references are optional: an empty pessoaReferencia spans every person except one
        /// fixed id, and an empty vendedorReferencia skips the seller filter.
        /// </summary>
        public IEnumerable<MovimentacaoDescontoCashbackDto> MovimentacoesComDescontoCashback(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, string vendedorReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The date filter compares document ids with ObjectIds generated from dataInicial.Date
            // and dataFinal.ToFinalDia(), so it uses the creation time stored in each id; OfType
            // keeps only debit items, dropping credits.
            var itensDebitoCashback = HelperString.IsNullOrEmpty(pessoaReferencia) ?
                _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x => x.PessoaReferencia != ObjectId.Parse("59257eeac1546a18c0360ef3") && x.Id >= ObjectId.GenerateNewId(dataInicial.Date) && x.Id <= ObjectId.GenerateNewId(dataFinal.ToFinalDia())).OfType<ItemDebitoCashback>()
                :
                _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x => x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia)) && x.Id >= ObjectId.GenerateNewId(dataInicial.Date) && x.Id <= ObjectId.GenerateNewId(dataFinal.ToFinalDia())).OfType<ItemDebitoCashback>();

            // Movements are fetched in one GetIn call by the referenced ids, then only those whose
            // Situacao code equals Autorizado remain.
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, itensDebitoCashback.Select(x => x.MovimentacaoReferencia)).Where(x => x.Situacao.Codigo.Equals((int)TipoStatusDocumento.Autorizado));

            // A movement passes the seller filter when at least one IItemSaidaProduto item has a
            // Vendedor.Referencia equal to the parsed reference.
            var movimentacoesDesconto = HelperString.IsNullOrEmpty(vendedorReferencia) ? movimentacoes : movimentacoes.Where(x => x.Itens.Where(y => y is IItemSaidaProduto && ((IItemSaidaProduto)y).Vendedor.Referencia.Equals(HelperObjectId.TryParseReferencia(vendedorReferencia))).Count() > 0);


            var retorno = new List<MovimentacaoDescontoCashbackDto>();

            foreach (var movimentacao in movimentacoesDesconto)
            {
                // Serie and Modelo are empty when the movement does not convert to
                // DocumentoFiscal. TotalCashback takes Valor from the first debit item that points
                // to this movement.
                retorno.Add(new MovimentacaoDescontoCashbackDto
                {
                    Numero = movimentacao.Numero,
                    Serie = HelperObject.To<DocumentoFiscal>(movimentacao)?.Serie.ToStringEmptyWhenNull() ?? String.Empty,
                    DataHoraEmissao = movimentacao.DataHoraEmissao,
                    PessoaNome = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull(),
                    CpfCnpjPessoa = movimentacao.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    TipoMovimentacao = movimentacao.Tipo.RetornarDescricao(),
                    Modelo = HelperObject.To<DocumentoFiscal>(movimentacao)?.Modelo.Modelo.ToStringEmptyWhenNull() ?? String.Empty,
                    TotalCashback = itensDebitoCashback.FirstOrDefault(x => x.MovimentacaoReferencia.Equals(movimentacao.Id)).Valor,
                    Vendedor = String.Join(", ",
                        movimentacao.Itens.Select(x =>
                        {
                            // Items that are not product sale items, or that have no Vendedor,
                            // give null here; String.Join writes a null as an empty entry.
                            if (HelperObject.To<IItemSaidaProduto>(x) == null) { return null; }
                            if (HelperObject.To<IItemSaidaProduto>(x).Vendedor == null) { return null; }

                            // Distinct keeps each seller name once, so a seller on several items
                            // is listed one time.
                            return HelperObject.To<IItemSaidaProduto>(x).Vendedor.Nome.ToStringEmptyWhenNull();
                        }).Distinct())
                }); ;
            }


            return retorno;
        }
    }
}
