/*
 * Boolean setting whose label describes limiting movement and financial modules to users with an
 * open shift; this class holds the flag and does not enforce it.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto : Boleano
    {
        public PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto(bool valor)
            : base(valor,
                "Permitir acesso à módulos de movimentação e financeiro somente se o usuário abrir turno")
        {
        }

        public PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto()
        {
        }
    }
}
