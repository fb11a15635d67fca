/*
 * Lists each active subgroup of every active group as a GrupoLocal entry. A group with no active
 * subgroups adds nothing. Each selection change records the entry in GrupoSelecionado. Enter then
 * opens the product/service catalog panel without checking for a selection. The panel is reached
 * from the ribbon with F8.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelCatalogoGrupo : PainelListaBase<PainelCatalogoGrupo, GrupoLocal>, IAtalhos, IPainelBusca, IItemMenuRibbon, ITitulo
    {
        private readonly IGrupoRepositoryRead _grupoRepositoryRead;

        public PainelCatalogoGrupo()
        {
        }

        public PainelCatalogoGrupo(IGrupoRepositoryRead grupoRepositoryRead, Seletor<IPainel> seletor) : base(seletor)
        {
            _grupoRepositoryRead = grupoRepositoryRead;
        }

        protected override void ListaOnAlterouItemSelecionadoEvent(object sender, GrupoLocal grupo)
        {
            base.ListaOnAlterouItemSelecionadoEvent(sender, grupo);
            // Updated on every cursor move, not only on Enter, so GrupoSelecionado always follows
            // the highlighted entry.
            GrupoSelecionado = grupo;

        }

        public override void EnterMethod()
        {
            Seletor.Selecionar<PainelCatalogoProdutoServico>();
        }


        public IReadOnlyCollection<string> Atalhos => new List<string> { "[ Enter ] Selecionar o grupo" };
        public string Titulo => "Produtos/serviços por grupo";
        public GrupoLocal GrupoSelecionado { get; protected set; }

        public override void Load()
        {
            // The list is cleared first so that loading again does not duplicate entries.
            Lista.Limpar();
            var grupos = _grupoRepositoryRead.GetAllAtivo();
            // Groups come from GetAllAtivo, and subgroups are filtered again by Ativo. A group
            // with subgroups A (active), B (inactive) and C (active) yields two entries: the group
            // with A and the group with C.
            foreach (var grupo in grupos)
                foreach (var subgrupo in grupo.SubGrupos.Where(x => x.Ativo))
                    Lista.Adicionar(GrupoLocal.Criar().ComGrupo(grupo).ComSubGrupo(subgrupo));

            // The cursor starts on the first entry, so Enter works right away without the user
            // first moving the cursor.
            Lista.PosicionarNoPrimeiro();
        }

        public override bool PodeVoltar() => true;

        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.F8);
        public string ToolTip => Titulo;
    }
}
