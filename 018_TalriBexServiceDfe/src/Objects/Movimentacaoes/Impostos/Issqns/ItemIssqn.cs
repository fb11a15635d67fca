/*
 * Builds an item's municipal service tax amounts from either the NF-e ISSQN group or the CF-e one,
 * which is aliased as CFeIssqn to tell the two same-named types apart. Both constructors hand the
 * group to the Issqn base and copy the same two amounts.
 */
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesMunicipais;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
    .NotaFiscal.GruposNFe.U01;
using CFeIssqn = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
    .CupomFiscalEletronico.GruposCFe.U01.ISSQN;
namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Issqns
{
    public class ItemIssqn : Issqn, IItemIssqn
    {
        public ItemIssqn(ISSQN issqn) : base(issqn)
        {
            ValorBaseCalculo = issqn.vBC;
            Valor = issqn.vISSQN;
        }

        /// <summary>
        /// The CF-e overload reads the same vBC and vISSQN fields as the NF-e one.
        /// </summary>
        public ItemIssqn(CFeIssqn issqn) : base(issqn)
        {
            ValorBaseCalculo = issqn.vBC;
            Valor = issqn.vISSQN;
        }

        public decimal ValorBaseCalculo { get; }
        public decimal Valor { get; }
    }
}
