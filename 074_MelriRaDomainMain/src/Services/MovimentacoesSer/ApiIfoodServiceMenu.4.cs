/*
 * Supplies filtered views of the quick-menu tree (menus, their items, each item's complement
 * groups and the additions in those groups) and two helpers that turn data into text. Every level
 * a query walks through is filtered the same way: a node is kept only when Ativo is true and
 * MenuRemover is false. Groups are never filtered by that test, and only some queries filter them
 * by TipoGrupoMenu. Every query is deferred LINQ, so it re-reads the current state of the menus
 * each time its result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        private IEnumerable<MenuRapido> ObterMenusAtivos(IEnumerable<MenuRapido> menus)
        {
            return menus.Where(menu => menu.Ativo && !menu.MenuRemover);
        }

        private IEnumerable<ItemMenuRapido> ObterItensMenuAtivos(IEnumerable<MenuRapido> menus)
        {
            // Inactive or removed menus drop out together with all of their items, even items that
            // are themselves active.
            return menus.Where(menu => menu.Ativo && !menu.MenuRemover)
                .SelectMany(menu => menu.ItensMenuRapido.Where(x => x.Ativo && !x.MenuRemover));
        }

        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosMenu(IEnumerable<MenuRapido> menusRapido)
        {
            // Unlike ObterItensMenuAtivos, the menus are not filtered here, so active items of an
            // inactive menu are still returned; each kept item is cast to ProdutoServicoEmpresa.
            return menusRapido.SelectMany(menuRapido => menuRapido.ItensMenuRapido.Where(x => x.Ativo && !x.MenuRemover)
                .Select(itemMenuRapido => (ProdutoServicoEmpresa) itemMenuRapido));
        }

        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosAdicionais(MenuRapido menuRapido)
        {
            // Which products come back per group is decided by ObterProdutosMenuGrupoMenu, not by
            // a filter here.
            return menuRapido.ItensMenuRapido.Where(x => x.Ativo && !x.MenuRemover)
                .SelectMany(x => x.GruposMenu)
                .SelectMany(x => x.ObterProdutosMenuGrupoMenu());
        }

        private IEnumerable<ProdutoServicoEmpresa> ObterTodosProdutos(IEnumerable<MenuRapido> menusRapido)
        {
            // Only items and additions are filtered; the groups between them are all walked, and
            // each kept addition is cast to ProdutoServicoEmpresa.
            return menusRapido.SelectMany(menuRapido => menuRapido.ItensMenuRapido.Where(x => x.Ativo && !x.MenuRemover)
                .SelectMany(x => x.GruposMenu)
                .SelectMany(itemMenu => itemMenu.Adicionais.Where(x => x.Ativo && !x.MenuRemover)
                    .Select(adicional => (ProdutoServicoEmpresa) adicional)));
        }

        private IEnumerable<GrupoComplementoMenuRapido> ObterPreDefinicoesMenu(IEnumerable<MenuRapido> menu)
        {
            return menu.SelectMany(x => x.ItensMenuRapido.Where(y => y.Ativo && !y.MenuRemover))
                .SelectMany(x => x.GruposMenu);
        }

        private IEnumerable<string> ObterProdutosPreDefinicoes(MenuRapido menu)
        {
            // Flattens the PredefinicoesSelecionadas strings of every group on the menu's active
            // items, keeping duplicates.
            return menu.ItensMenuRapido.Where(x => x.Ativo && !x.MenuRemover)
                .SelectMany(x => x.GruposMenu)
                .SelectMany(x => x.PredefinicoesSelecionadas);
        }

        private IEnumerable<GrupoComplementoMenuRapido> ObterGruposMenu(MenuRapido menu)
        {
            return menu.ItensMenuRapido.Where(x => x.Ativo && !x.MenuRemover)
                .SelectMany(x => x.GruposMenu);
        }

        private IEnumerable<ItemAdicionalMenuRapido> ObterProdutosGruposMenu(GrupoComplementoMenuRapido grupoMenu)
        {
            return grupoMenu.Adicionais.Where(x => x.Ativo && !x.MenuRemover);
        }

        private IEnumerable<GrupoComplementoMenuRapido> ObterEspecialidadesMenu(MenuRapido menu)
        {
            return menu.ItensMenuRapido.Where(x => x.Ativo && !x.MenuRemover)
                .SelectMany(x => x.GruposMenu);
        }

        private IEnumerable<GrupoComplementoMenuRapido> ObterBordas(MenuRapido menu)
        {
            // Keeps only groups whose ObterTipoGrupoMenu result is TipoGrupoMenu.Especialidade.
            return ObterGruposMenu(menu)
                .Where(x => x.ObterTipoGrupoMenu() == TipoGrupoMenu.Especialidade);
        }

        private IEnumerable<ItemAdicionalMenuRapido> ObterBordasEspecialidade(MenuRapido menu)
        {
            return ObterBordas(menu).SelectMany(x => x.Adicionais.Where(y => y.Ativo && !y.MenuRemover));
        }

        private IEnumerable<GrupoComplementoMenuRapido> ObterPreferenciasMenu(MenuRapido menu)
        {
            // Same walk as ObterBordas, but keeps groups of type TipoGrupoMenu.Preferencia.
            return ObterGruposMenu(menu)
                .Where(x => x.ObterTipoGrupoMenu() == TipoGrupoMenu.Preferencia);
        }

        private IEnumerable<ItemAdicionalMenuRapido> ObterPreferenciasMenuRapido(MenuRapido menu)
        {
            return ObterPreferenciasMenu(menu).SelectMany(x => x.Adicionais.Where(y => y.Ativo && !y.MenuRemover));
        }

        private string ObterStringItenssComplementos(IEnumerable<IfoodItemEnviado> itensEnviados)
        {
            // Sorts by NomeItem, breaking ties by ToString(), so the text does not depend on input
            // order. Each line is "NomeItem:PrecoItem", lines are joined with CRLF, and an empty
            // input gives an empty string.
            return string.Join("\r\n", (from itens in itensEnviados
                                     orderby itens.NomeItem ascending, itens.ToString() ascending
                                      select itens.NomeItem + ":" + itens.PrecoItem));
        }

        private string CriarMD5<T>(IEnumerable<T> entrada)
        {
            // Hashes the JSON form of the input, so two inputs that serialize to the same JSON
            // give the same result.
            string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(entrada);
            // The digest is SHA-256, whatever the method name says.
            using (var sr = System.Security.Cryptography.SHA256.Create())
            {
                var asciiString = System.Text.Encoding.UTF8.GetBytes(jsonString);

                var hashByte = sr.ComputeHash(asciiString);

                // BitConverter writes uppercase hex pairs joined by dashes, e.g. bytes 0x0A,0xFF
                // give "0A-FF". Removing the dashes leaves 64 hex characters for the 32-byte
                // digest.
                var hashString = System.BitConverter.ToString(hashByte);

                return hashString.Replace("-", "").Replace(" ", "");
            }
        }

        public void Dispose()
        {
        }
    }
}
