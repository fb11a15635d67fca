/*
 * Supports iFood remapping for the current user's company: it reverts the latest remapping of the
 * company's iFood store, and it builds summaries of a single menu or cardápio item, or of a
 * complement together with the places that use it. DesfazerRemapeamento gets the remap API for the
 * company, finds the newest history still in effect through ObterUltimoRemapeamento, asks the API
 * to revert it, then marks that history undone and saves it. The summary methods read through
 * repositories and pass the data to RemapeamentoIfoodMontador for formatting. Each method throws a
 * plain Exception when the record it needs is missing.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class PedidoIfoodAppService : IPedidoIfoodAppService
    {
        /// <summary>
        /// The API revert runs before the history is marked and saved, so if Desfazer throws, the
        /// history stays not undone and the same remapping is picked again on the next call.
        /// </summary>
        public async Task<ResultadoRemapeamentoIfoodDto> DesfazerRemapeamento(IUsuarioIdentity usuarioIdentity)
        {
            var api = _ifoodService.GetRemapeamento(usuarioIdentity.IdEmpresa);
            // The lookup uses the merchant id from the API, so only history for this iFood store
            // is considered, not history for the company's other stores.
            var historico = ObterUltimoRemapeamento(usuarioIdentity.IdEmpresa, api.MerchantId);
            if (HelperObject.IsNull(historico))
                throw new Exception("Não há mapeamento para reverter nesta loja do iFood.");

            var resultado = await api.Desfazer(historico);
            historico.MarcarDesfeito();
            await _ifoodRemapeamentoRepositoryWrite.UpdateAsync(historico);
            return resultado;
        }

        /// <summary>
        /// Returns the newest entry by DataHora among those not yet undone for the company and
        /// store, or null if there are none. Because each undo marks its entry, repeated undos step
        /// back one remapping at a time.
        /// </summary>
        private IfoodRemapeamento ObterUltimoRemapeamento(string idEmpresa, string merchantId)
        {
            return _ifoodRemapeamentoRepositoryRead
                .Find(IfoodRemapeamentoSpecifications.NaoDesfeitosPorLoja(HelperObjectId.TryParseReferencia(idEmpresa), merchantId))
                .OrderByDescending(x => x.DataHora)
                .FirstOrDefault();
        }

        /// <summary>
        /// The menu flag chooses the source: true searches the MenuRapido identified by
        /// codigoDestino, false searches the Cardapio. codigoItem is matched against the item's Id
        /// converted to a string.
        /// </summary>
        public ResumoRemapeamentoIfoodDto ObterResumoItemRemapeamento(IUsuarioIdentity usuarioIdentity, string codigoDestino, bool menu, string codigoItem)
        {
            if (menu)
            {
                var menuRapido = _menuRapidoRepositoryRead
                    .ObterParaRestaurante(usuarioIdentity.IdEmpresa, TimeSpan.Zero, codigoDestino)
                    .FirstOrDefault();
                // A missing menu yields a null item, so one error message covers both a missing
                // menu and a missing item.
                var itemMenu = HelperObject.IsNull(menuRapido) ? null : menuRapido.ItensMenuRapido
                    .FirstOrDefault(x => x.Id.ToStringEmptyWhenDefault() == codigoItem);
                if (HelperObject.IsNull(itemMenu))
                    throw new Exception("Item não encontrado no menu. Ele pode estar oculto ou o menu inativo.");
                return RemapeamentoIfoodMontador.ResumirItemMenu(menuRapido, itemMenu);
            }

            var cardapio = _cardapioRepositoryRead
                .ObterParaRestaurante(usuarioIdentity.IdEmpresa, TimeSpan.Zero, codigoDestino)
                .FirstOrDefault();
            var itemCardapio = HelperObject.IsNull(cardapio) ? null : cardapio.ItensCardapio
                .FirstOrDefault(x => x.Id.ToStringEmptyWhenDefault() == codigoItem);
            if (HelperObject.IsNull(itemCardapio))
                throw new Exception("Item não encontrado no cardápio. Ele pode estar oculto ou o cardápio inativo.");
            return RemapeamentoIfoodMontador.ResumirItemCardapio(cardapio, itemCardapio);
        }

        public ResumoRemapeamentoIfoodDto ObterResumoComplementoRemapeamento(IUsuarioIdentity usuarioIdentity, string codigo, TipoComplementoIfood tipo)
        {
            // The code is parsed once and used as the id for whichever kind of complement tipo
            // selects.
            var referencia = HelperObjectId.TryParseReferencia(codigo);
            // Active cardápios and menus of the company are loaded before the switch. Each branch
            // then uses whichever list it needs to report where the complement appears.
            var cardapios = _cardapioRepositoryRead.Find(EntityEmpresaSpecification<Cardapio>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                .ToListEmptyWhenNull();
            var menus = _menuRapidoRepositoryRead.Find(EntityEmpresaSpecification<MenuRapido>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                .ToListEmptyWhenNull();

            switch (tipo)
            {
                case TipoComplementoIfood.Observacao:
                    {
                        var observacao = _observacaoRestauranteRepositoryRead.GetById(referencia);
                        if (HelperObject.IsNull(observacao))
                            throw new Exception("Observação não encontrada.");
                        // Usage is found by exact match of the observation's Descricao inside each
                        // cardápio item's Observacoes, and each match produces a line such as
                        // "Cardápio X › Item".
                        return RemapeamentoIfoodMontador.ResumirTexto(observacao.Descricao, "Observação",
                            cardapios.SelectMany(cardapio => cardapio.ItensCardapio.ToListEmptyWhenNull()
                                .Where(item => item.Observacoes.ToListEmptyWhenNull().Contains(observacao.Descricao))
                                .Select(item => $"Cardápio {cardapio.Descricao} › {item.DescricaoTela}")));
                    }
                case TipoComplementoIfood.PredefinicaoMenu:
                    {
                        var predefinicao = _predefinicaoMenuRapidoRepositoryRead.GetById(referencia);
                        if (HelperObject.IsNull(predefinicao))
                            throw new Exception("Predefinição não encontrada.");
                        // Predefinições are matched by description text against every group of
                        // each menu item. An item is listed once even if several of its groups
                        // contain the predefinição.
                        return RemapeamentoIfoodMontador.ResumirTexto(predefinicao.Descricao, "Predefinição",
                            menus.SelectMany(menu => menu.ItensMenuRapido.ToListEmptyWhenNull()
                                .Where(item => item.GruposMenu.ToListEmptyWhenNull()
                                    .Any(grupo => grupo.PredefinicoesSelecionadas.ToListEmptyWhenNull().Contains(predefinicao.Descricao)))
                                .Select(item => $"Menu {menu.Descricao} › {item.DescricaoTela}")));
                    }
                // Any tipo other than the two above is treated as a product add-on. Cardápio items
                // with an add-on that references the product are listed first, followed by menu
                // items with such an add-on in any of their groups.
                default:
                    {
                        var produto = _produtoServicoEmpresaRepositoryRead.AggregateInSync(new[] { referencia }).FirstOrDefault();
                        if (HelperObject.IsNull(produto))
                            throw new Exception("Produto não encontrado.");
                        return RemapeamentoIfoodMontador.ResumirAdicional(
                            produto,
                            cardapios.SelectMany(cardapio => cardapio.ItensCardapio.ToListEmptyWhenNull()
                                .Where(item => item.Adicionais.ToListEmptyWhenNull().Any(adicional => adicional.ProdutoEmpresaReferencia.Equals(referencia)))
                                .Select(item => $"Cardápio {cardapio.Descricao} › {item.DescricaoTela}"))
                                .Concat(menus.SelectMany(menu => menu.ItensMenuRapido.ToListEmptyWhenNull()
                                    .Where(item => item.GruposMenu.ToListEmptyWhenNull()
                                        .Any(grupo => grupo.Adicionais.ToListEmptyWhenNull().Any(adicional => adicional.ProdutoEmpresaReferencia.Equals(referencia))))
                                    .Select(item => $"Menu {menu.Descricao} › {item.DescricaoTela}"))));
                    }
            }
        }
    }
}
