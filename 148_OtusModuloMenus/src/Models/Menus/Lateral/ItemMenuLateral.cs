/*
 * Builds one side-menu group. The constructor works out which module references the current system
 * type and business line allow, adds the logged company's extra modules, and creates a main-menu
 * item for each restriction in the selected profile that has a Visualizar right and an allowed
 * module. Items go into a private list through Adicionar, subclasses can add more later, and
 * reading Itens numbers and sorts them each time. Dispose disposes every stored item.
 */
namespace Otus.Modulo.Menus.Models.Menus.Lateral
{
    using Principal;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using Grupo;
    using Infraestrutura.Interfaces;
    using Services;
    using static Otus.Infraestrutura.Models.DadosSistema;

    public abstract class ItemMenuLateral : IDisposable
    {
        #region Propriedades

        /// <summary>
        /// Adicionar casts this field to List&lt;ItemMenuPrincipal&gt;, so it must keep holding
        /// one.
        /// </summary>
        private IEnumerable<ItemMenuPrincipal> _itens = new List<ItemMenuPrincipal>();
        public IGrupo Grupo { get; protected set; }
        public IIcone Icone { get; protected set; }

        public IEnumerable<ItemMenuPrincipal> Itens
        {
            // Each read regroups by classification description, orders each group by Descricao and
            // calls SetarSequencia with the position, restarting at zero per group; ToList forces
            // that numbering before the final sort. With Secundario items "C", "A" and "B", A gets
            // 0, B gets 1 and C gets 2, and Primario items sort before Secundario ones.
            get => _itens.GroupBy(c => c.Classificacao.Descricao).Select(o => o.OrderBy(z => z.Descricao).Select((s, index) => s.SetarSequencia(index))).SelectMany(l => l as IList<ItemMenuPrincipal> ?? l.ToList()).ToList()
                         .OrderBy(o => o.Classificacao.Descricao).ThenBy(oo => oo.Descricao);
            set => _itens = value;
        }

        #endregion

        #region Métodos

        protected ItemMenuLateral(IGrupo grupo, IIcone icone, ISessao sessao, ITilesService tilesService, DalroTorRapidoService acessoRapidoService)
        {
            Grupo = grupo;
            Icone = icone;

            var ramoAtividade = new List<int>();
            // Each system type reads restrictions through its own interface; ZenriZoMEI uses
            // Sistema.RamoAtividade instead of Ramo, and any other type throws
            // ArgumentOutOfRangeException.
            switch (Sistema.Tipo)
            {
                case MelriRa.Infrastructure.Crosscutting.Enum.Sistema.Comercial:
                    ramoAtividade = Modulos.ObterRestricoesPorSistema<ISistemaComercial>(Ramo).Select(x => x.ModuloReferencia).ToListEmptyWhenNull();
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.Sistema.Gerencial:
                    ramoAtividade = Modulos.ObterRestricoesPorSistema<ISistemaGerencial>(Ramo).Select(x => x.ModuloReferencia).ToListEmptyWhenNull();
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.Sistema.Administradora:
                    ramoAtividade = Modulos.ObterRestricoesPorSistema<ISistemaAdministrador>(Ramo).Select(x => x.ModuloReferencia).ToListEmptyWhenNull();
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.Sistema.AdministradorIndustria:
                    ramoAtividade = Modulos.ObterRestricoesPorSistema<ISistemaAdministradorIndustria>(Ramo).Select(x => x.ModuloReferencia).ToListEmptyWhenNull();
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.Sistema.ZenriZoMEI:
                    ramoAtividade = Modulos.ObterRestricoesPorSistema<ISistemaZenriZoMEI>(Sistema.RamoAtividade).Select(x => x.ModuloReferencia).ToListEmptyWhenNull();
                    break;
			    default:
                    throw new ArgumentOutOfRangeException();
            }
            // Modules added for the logged company are allowed even when the business line does
            // not list them.
            ramoAtividade.AddRange(EmpresaLogada.CodigosModulosAdicionais);
            // Only restrictions granting Visualizar are considered, and a menu item is built only
            // if its module reference is among the allowed ones; a null from Criar is dropped by
            // Adicionar.
            foreach (Restricao menu in sessao.Perfis.ItemSelecionado.Restricoes.Where(x => x.Direitos.Any(y => y.Is<Visualizar>())))
            {
                if (ramoAtividade.Contains(menu.ModuloReferencia))
                {
                    Adicionar(FluentFactory<ItemMenuPrincipalFactory>.Init()
                                                               .SetarModulo(menu.Modulo)
                                                               .SetarGrupo(Grupo)
                                                               .SetarTileService(tilesService)
                                                               .SetarAcessoRapidoService(acessoRapidoService)
                                                               .Criar());
                }
            }

            // The type check is exact, so a subclass of Auxiliar would not receive this item.
            if (grupo.GetType() == typeof(Auxiliar) && (UsuarioSuporteLogado || UsuarioRevendaLogado || UsuarioAdministradorLogado))
            {
                Adicionar(new AlteracaoRapidaItemMenuPrincipal(grupo, tilesService, acessoRapidoService));
            }
        }

        protected void Adicionar(ItemMenuPrincipal item)
        {
            if (item == null)
            {
                return;
            }

            ((List<ItemMenuPrincipal>)_itens).Add(item);
        }

        public void Dispose()
        {
            foreach (ItemMenuPrincipal item in _itens)
            {
                item.Dispose();
            }
        }

        #endregion
    }
}
