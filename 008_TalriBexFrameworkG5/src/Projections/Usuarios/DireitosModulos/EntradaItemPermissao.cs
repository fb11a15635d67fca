/*
 * Declares the restriction options offered for the entrada modules. CarregarItens adds four
 * PermissaoModulo entries to the inherited ItensPermissao collection in the order of its Add
 * calls. Each entry comes from a private builder that pairs one Modulo with a new
 * RestricoesPorUsuario list.
 */
using System.Collections.Generic;
using TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos.Base;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos
{
    public class EntradaItemPermissao : ItemPermissao
    {
        /// <summary>
        /// Does not clear ItensPermissao first, so these entries are added after anything already
        /// in it.
        /// </summary>
        public override void CarregarItens()
        {
            ItensPermissao.Add(RegistrarItemPermissaoFatorDeConversao());
            ItensPermissao.Add(RegistrarItemPermissaoComposicoes());
            ItensPermissao.Add(RegistrarItemPermissaoManifestacoesDoDestinario());
            ItensPermissao.Add(RegistrarItemPermissaoMovimentacoesCtrc());
        }

        private PermissaoModulo RegistrarItemPermissaoFatorDeConversao()
        {
            return new PermissaoModulo(Modulo.FatorDeConversao, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// Composicoes offers only Visualizar and Adicionar, which makes it the one entry in this
        /// set without an Alterar option.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoComposicoes()
        {
            return new PermissaoModulo(Modulo.Composicoes, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Adicionar
            });
        }

        private PermissaoModulo RegistrarItemPermissaoManifestacoesDoDestinario()
        {
            return new PermissaoModulo(Modulo.ManifestacoesDoDestinario, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// CTRC movements use the common three-option shape, the same as FatorDeConversao and
        /// ManifestacoesDoDestinario.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoMovimentacoesCtrc()
        {
            return new PermissaoModulo(Modulo.MovimentacoesCtrc, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }
    }
}
