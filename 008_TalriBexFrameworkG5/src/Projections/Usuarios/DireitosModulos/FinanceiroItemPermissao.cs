/*
 * Declares the restriction options offered for the financial modules. CarregarItens adds
 * PermissaoModulo entries to the inherited ItensPermissao collection in the order of its Add
 * calls. Each private builder pairs one Modulo with a newly created RestricoesPorUsuario list and
 * keeps no state. Most entries offer Visualizar, Alterar and Adicionar, while Recebimentos and
 * Cobrancas offer only Visualizar and Adicionar.
 */
using System.Collections.Generic;
using TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos.Base;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos
{
    public class FinanceiroItemPermissao : ItemPermissao
    {
        /// <summary>
        /// Does not clear ItensPermissao beforehand, so the entries go in after whatever the
        /// collection already holds.
        /// </summary>
        public override void CarregarItens()
        {
            ItensPermissao.Add(RegistrarItemPermissaoCentroDeCusto());
            ItensPermissao.Add(RegistrarItemPermissaoPlanoDeConta());
            ItensPermissao.Add(RegistrarItemPermissaoFormasPagamento());
            ItensPermissao.Add(RegistrarItemPermissaoContas());
            ItensPermissao.Add(RegistrarItemPermissaoPagamentos());
            ItensPermissao.Add(RegistrarItemPermissaoBoletos());
            ItensPermissao.Add(RegistrarItemPermissaoRecebimentos());
            ItensPermissao.Add(RegistrarItemPermissaoCobrancas());
            ItensPermissao.Add(RegistrarItemPermissaoCobrancas());
            ItensPermissao.Add(RegistrarItemPermissaoContaMovimentacoes());
        }

        /// <summary>
        /// Cost centres use the common three-option shape shared by most builders here.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoCentroDeCusto()
        {
            return new PermissaoModulo(Modulo.CentroDeCusto, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoPlanoDeConta()
        {
            return new PermissaoModulo(Modulo.PlanoDeConta, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoFormasPagamento()
        {
            return new PermissaoModulo(Modulo.FormasPagamento, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoContas()
        {
            return new PermissaoModulo(Modulo.Contas, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// Pagamentos offers all three basic options, unlike Recebimentos further down.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoPagamentos()
        {
            return new PermissaoModulo(Modulo.Pagamentos, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        private PermissaoModulo RegistrarItemPermissaoBoletos()
        {
            return new PermissaoModulo(Modulo.Boletos, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }

        /// <summary>
        /// Recebimentos offers two options, and Alterar is not among the choices listed for this
        /// module.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoRecebimentos()
        {
            return new PermissaoModulo(Modulo.Recebimentos, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Adicionar
            });
        }

        /// <summary>
        /// Has the same two-option shape as Recebimentos. The list is built fresh on every call, so
        /// each returned entry gets its own list instance.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoCobrancas()
        {
            return new PermissaoModulo(Modulo.Cobrancas, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Adicionar
            });
        }

        /// <summary>
        /// Account movements go back to the full three-option shape of Visualizar, Alterar and
        /// Adicionar.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoContaMovimentacoes()
        {
            return new PermissaoModulo(Modulo.ContaMovimentacoes, new List<RestricoesPorUsuario>()
            {
                RestricoesPorUsuario.Visualizar,
                RestricoesPorUsuario.Alterar,
                RestricoesPorUsuario.Adicionar,
            });
        }
    }
}
