/*
 * Declares the restrictions that can apply to users in the Objetos, Delivery, PontoVenda and
 * movement modules. CarregarItens appends one PermissaoModulo per module to the inherited
 * ItensPermissao list. Each entry comes from a private method that pairs a Modulo with the
 * RestricoesPorUsuario values that apply to it. ItemListaPermissao merges this list with the lists
 * of the other groups and indexes it by module.
 */
using TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos.Base;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;
using System.Collections.Generic;

namespace TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos
{
    public class SaidaItemPermissao : ItemPermissao
    {
        public override void CarregarItens()
        {
            // The order of these Add calls sets the order of this group's entries in the merged
            // lookup. A second call on the same instance appends six more entries, because the
            // list is never cleared.
            ItensPermissao.Add(RegistrarItemPermissaoObjetos());
            ItensPermissao.Add(RegistrarItemPermissaoDelivery());
            ItensPermissao.Add(RegistrarItemPermissaoPontoDeVenda());
            ItensPermissao.Add(RegistrarItemPermissaoMovimentacoesFarmaciaPopular());
            ItensPermissao.Add(RegistrarItemPermissaoMovimentacoesSaida());
            ItensPermissao.Add(RegistrarItemPermissaoMovimentacoesEntrada());
        }

        private PermissaoModulo RegistrarItemPermissaoObjetos()
        {
            // Criar, Alterar and Excluir form the basic trio, which the
            // MovimentacoesSistemaFarmaciaPopular and MovimentacoesSistemaEntrada modules also
            // use.
            return new PermissaoModulo(Modulo.Objetos, new List<RestricoesPorUsuario>
                         {
                             RestricoesPorUsuario.Criar,
                             RestricoesPorUsuario.Alterar,
                             RestricoesPorUsuario.Excluir
                         });
        }

        private PermissaoModulo RegistrarItemPermissaoMovimentacoesFarmaciaPopular()
        {
            return new PermissaoModulo(Modulo.MovimentacoesSistemaFarmaciaPopular, new List<RestricoesPorUsuario>
                         {
                             RestricoesPorUsuario.Criar,
                             RestricoesPorUsuario.Alterar,
                             RestricoesPorUsuario.Excluir
                         });
        }

        /// <summary>
        /// Delivery gets only Criar, so it has no Alterar or Excluir entries.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoDelivery()
        {
            return new PermissaoModulo(Modulo.Delivery, new List<RestricoesPorUsuario>
                         {
                             RestricoesPorUsuario.Criar
                         });
        }

        /// <summary>
        /// PontoVenda carries twelve restrictions. Besides Criar, they cover discounts and
        /// surcharges both inside and outside the shift, item cancellation and return, product and
        /// table transfer, movement cancellation, requiring a supervisor to finish, and access to
        /// other operators' table accounts.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoPontoDeVenda()
        {
            return new PermissaoModulo(Modulo.PontoVenda, new List<RestricoesPorUsuario>
                         {
                             RestricoesPorUsuario.Criar,
                             RestricoesPorUsuario.AplicarDesconto,
                             RestricoesPorUsuario.AplicarAcrescimo,
                             RestricoesPorUsuario.CancelarItem,
                             RestricoesPorUsuario.DevolverItem,
                             RestricoesPorUsuario.TransferirProdutoPara,
                             RestricoesPorUsuario.CancelarMovimentacao,
                             RestricoesPorUsuario.NecessarioSupervisorParaFinalizarMovimentacao,
                             RestricoesPorUsuario.AplicarAcrescimoRestricotaForaTurno,
                             RestricoesPorUsuario.AplicarDescontoRestricotaForaTurno,
                             RestricoesPorUsuario.TransferirMesas,
                             RestricoesPorUsuario.AcessarListaContasMesasOutrosOperadores
                         });
        }

        /// <summary>
        /// Output movements add AcessarCodigoBarra to the Criar, Alterar and Excluir trio.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoMovimentacoesSaida()
        {
            return new PermissaoModulo(Modulo.MovimentacoesSistemaSaida, new List<RestricoesPorUsuario>
                         {
                             RestricoesPorUsuario.Criar,
                             RestricoesPorUsuario.Alterar,
                             RestricoesPorUsuario.Excluir,
                             RestricoesPorUsuario.AcessarCodigoBarra
                         });
        }

        private PermissaoModulo RegistrarItemPermissaoMovimentacoesEntrada()
        {
            return new PermissaoModulo(Modulo.MovimentacoesSistemaEntrada, new List<RestricoesPorUsuario>
                         {
                             RestricoesPorUsuario.Criar,
                             RestricoesPorUsuario.Alterar,
                             RestricoesPorUsuario.Excluir
                         });
        }

        /// <summary>
        /// Pairs Mesas_ContasCliente with the Criar, Alterar and Excluir trio plus the out-of-shift
        /// surcharge and discount restrictions.
        /// </summary>
        private PermissaoModulo RegistrarItemPermissaoMovimentacoesMesasContasCliente()
        {
            return new PermissaoModulo(Modulo.Mesas_ContasCliente, new List<RestricoesPorUsuario>
                         {
                             RestricoesPorUsuario.Criar,
                             RestricoesPorUsuario.Alterar,
                             RestricoesPorUsuario.Excluir,
                             RestricoesPorUsuario.AplicarAcrescimoRestricotaForaTurno,
                             RestricoesPorUsuario.AplicarDescontoRestricotaForaTurno
                         });
        }

    }
}
