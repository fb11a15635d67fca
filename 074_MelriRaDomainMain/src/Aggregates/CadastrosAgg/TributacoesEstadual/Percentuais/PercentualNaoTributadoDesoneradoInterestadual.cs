/*
 * Interstate form of the exempted percentage. It inherits the exempted ICMS logic, and on each
 * read it looks up the interstate rate and the sharing percentage from
 * PercentualInterestadualService using the attached item. The poverty fund base and value, the
 * destination base, and the destination and origin ICMS values are fixed at zero.
 * PercentualFundoCombatePobreza and PercentualInterno are only stored, with protected setters.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais {
    public class PercentualNaoTributadoDesoneradoInterestadual : PercentualNaoTributadoDesonerado, IPercentualInterestadual  {
        /// <summary>
        /// Zero no matter what PercentualFundoCombatePobreza holds.
        /// </summary>
        public virtual decimal BaseCalculoFundoCombatePobreza {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return decimal.Zero;
            }
        }

        public virtual decimal PercentualFundoCombatePobreza {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] protected set;
        }

        public virtual decimal PercentualInterno {
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [MethodImpl(MethodImplOptions.NoInlining)] protected set;
        }

        public virtual decimal ValorBaseCalculoUFDestinatario {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Recomputed on every read from the current Item, which stays null until SetarItem has
        /// run.
        /// </summary>
        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual(Item);

        /// <summary>
        /// Reads Item.DataHora directly, so reading this before SetarItem throws a
        /// NullReferenceException.
        /// </summary>
        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);

        public virtual decimal ValorICMSFundoCombatePobreza {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Zero, like the origin value below, so no ICMS is split between the states here.
        /// </summary>
        public virtual decimal ValorICMSUFDestinatario {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return decimal.Zero;
            }
        }

        public virtual decimal ValorICMSUFRemetente {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                return decimal.Zero;
            }
        }

        #region IF NÃO FOR MAPEADO NÃO TENER CONSTRUTOR SEM PARAMETROS
        /// <summary>
        /// Leaves Item null, so the interstate and sharing lookups need SetarItem first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualNaoTributadoDesoneradoInterestadual() {
        }
        #endregion
    }
}
