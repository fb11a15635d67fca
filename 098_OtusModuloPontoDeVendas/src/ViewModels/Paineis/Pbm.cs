/*
 * Lists PBM options by description and opens the panel for the option chosen. The base class
 * always opens the Farmácia Popular search. Pbm<T> opens panel T instead.
 */
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class Pbm
    {
        protected readonly Seletor<IPainel> Seletor;

        public Pbm(string descricao, Seletor<IPainel> seletor)
        {
            Descricao = descricao;
            Seletor = seletor;
        }

        public string Descricao { get; protected set; }

        public virtual void SelecionarPainel()
        {
            // Default for options built with the base constructor.
            Seletor.Selecionar<PainelBuscaFarmaciaPopular>();
        }

        public override string ToString()
        {
            return Descricao;
        }

        public TipoPbm TipoPbm { get; protected set; }
    }

    public class Pbm<T> : Pbm
    {
        public Pbm(TipoPbm tipoPbm, Seletor<IPainel> seletor) : base(tipoPbm.RetornarDescricao(), seletor)
        {
            TipoPbm = tipoPbm;
        }

        public override void SelecionarPainel()
        {
            // Only this panel is given the chosen option, via SetarPbm, before it is shown, so it
            // knows which TipoPbm to consult.
            if (typeof (T) == typeof (PainelConsultaAutorizacaoPbm))
            {
                Seletor.Get<PainelConsultaAutorizacaoPbm>().SetarPbm(this);
            }

            Seletor.Selecionar<T>();
        }
    }
}
