/*
 * Totals the items of one company's movements within an emission date range, filtered by origin
 * and situation, into rows keyed by tax type, rate and CST code, kept apart for products and
 * services. When a user reference is given, only movements whose history names that user, by name
 * or alternative access, are counted. A static helper resolves a display user name from a
 * movement's history.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {

        /// <summary>
        /// Takes the first history entry's user name, lowercased, or the "Nenhum" marker when there
        /// is no history, entry or name. Only the marker leads to a lookup in the given users,
        /// comparing lowercased Nome or AcessoAlternativo against it, with "Usuário não localizado"
        /// returned when nothing matches; otherwise the lowercased history name is returned as is.
        /// </summary>
        private static string RetornarUsuario(IEnumerable<UsuarioBase> usuarios, Movimentacao movimentacao)
        {
            var usuarioDaMovimentacao = movimentacao.Historicos?.FirstOrDefault()?.NomeUsuario?.ToLower() ?? "Nenhum";

            if (usuarioDaMovimentacao.Equals("Nenhum"))
            {
                var nome = usuarios
                    .FirstOrDefault(x => x.Nome.ToLower().Equals(usuarioDaMovimentacao) || x.AcessoAlternativo.ToLower().Equals(usuarioDaMovimentacao))
                    ?.Nome;

                return nome ?? "Usuário não localizado";
            }
            else
            {
                return usuarioDaMovimentacao;
            }
        }

        /// <summary>
        /// Loads the relevant users, builds the movement criteria, picks items from the matching
        /// movements and groups product and service items separately into summed rows.
        /// </summary>
        public TotalMovimentadoPorTributacaoDto TotalVendidoPorTributacao(
            DateTime dataInicial,
            DateTime dataFinal,
            string usuarioReferencia,
            int origemMovimentacao,
            int situacaoMovimentacao,
            IUsuarioIdentity usuarioIdentity)
        {

            IEnumerable<UsuarioBase> usuarios;

            // An empty reference loads every user the active-user specification returns; otherwise
            // the single user fetched by id, so a reference that is not a valid ObjectId makes
            // ObjectId.Parse throw.
            if (string.IsNullOrEmpty(usuarioReferencia))
            {
                usuarios = _usuarioRepositoryRead.Find(UsuarioSpecifications.AtivoExcetoUsuarioSuporteERevendaEPedirMenu());
            }
            else
            {
                usuarios = new List<UsuarioBase>()
                {
                    _usuarioRepositoryRead.GetById(ObjectId.Parse(usuarioReferencia))
                };
            }

            // Picks the loaded user whose id equals the parsed reference; it is only read in the
            // filtered branch below.
            var usuarioFiltroMovimentacao = usuarios.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(usuarioReferencia)));

            // Each specification call wraps the previous one, so company, date range, origin,
            // situation and the outermost condition all apply together.
            var criteria =

                MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorSituacao(
                        MovimentacaoSpecification.PorOrigem(
                            MovimentacaoSpecification.PorDataEmissao(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                dataInicial,
                                dataFinal),
                            origemMovimentacao),
                        situacaoMovimentacao)
                    );

            var movimentacoes = _movimentacaoRepositoryRead.Find(criteria);

            IEnumerable<IItem> itensUnion;
            if (string.IsNullOrEmpty(usuarioReferencia))
            {
                itensUnion =
                movimentacoes
                .SelectMany(x => x.Itens);
            }
            else
            {
                // Lowercasing both sides makes the history match case-insensitive, against either
                // the user's Nome or AcessoAlternativo.
                itensUnion =
                movimentacoes
                .Where(m => m.Historicos.Any(h => h.NomeUsuario.ToLower().Equals(usuarioFiltroMovimentacao.Nome.ToLower()) ||
                                h.NomeUsuario.ToLower().Equals(usuarioFiltroMovimentacao.AcessoAlternativo.ToLower()))
                                )
                .SelectMany(x => x.Itens);
            }

            // OfType splits items by interface; an item implementing neither interface appears in
            // no total.
            var itensProdutos = itensUnion
                .OfType<IItemDocumentoAuxiliarProduto>();

            var itensServicos = itensUnion
                .OfType<IItemDocumentoAuxiliarServico>();


            // Items sharing tax type, rate and CST code form one row, e.g. two items with code 5
            // and totals 10 and 15 give CST "005" and Total 25, with extra expenses and discounts
            // summed the same way.
            var tributacoesProdutos = itensProdutos
                .GroupBy(p => new { Tipo = p.Percentual.SituacaoTributaria.Tipo, Aliquota = p.Aliquota, Codigo = p.Percentual.SituacaoTributaria.Codigo })
                .Select(g => new TotalMovimentadoPorTributacaoItemDto()
                {
                    Tributacao = g.Key.Tipo.RetornarDescricao(),
                    CST = g.Key.Codigo.ToString("000"),
                    Aliquota = g.Key.Aliquota,
                    Total = g.Sum(x => x.Total),
                    Acrescimo = g.Sum(x => x.TotalOutrasDespesas),
                    Desconto = g.Sum(x => x.TotalDesconto),
                })
                .ToListEmptyWhenNull();

            // Services group on their ISS CST type and code instead of the product tax situation,
            // with the same sums.
            var tributacoesServicos = itensServicos
                .GroupBy(s => new { Tipo = s.ISS.CstIss.Tipo, Aliquota = s.Aliquota, Codigo = s.ISS.CstIss.Codigo })
                .Select(g => new TotalMovimentadoPorTributacaoItemDto()
                {
                    Tributacao = g.Key.Tipo.RetornarDescricao(),
                    CST = g.Key.Codigo.ToString("000"),
                    Aliquota = g.Key.Aliquota,
                    Total = g.Sum(x => x.Total),
                    Acrescimo = g.Sum(x => x.TotalOutrasDespesas),
                    Desconto = g.Sum(x => x.TotalDesconto),
                })
                .ToListEmptyWhenNull();


            // Either list can be empty when no item of that kind matched.
            return new TotalMovimentadoPorTributacaoDto()
            {
                Produtos = tributacoesProdutos, 
                Servicos = tributacoesServicos,
            };
        }
    }

}
