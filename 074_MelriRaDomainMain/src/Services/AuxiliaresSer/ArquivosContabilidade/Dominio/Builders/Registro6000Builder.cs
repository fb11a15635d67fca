/*
 * Turns a collection of account movements into one Registro6000 per movement and passes the whole
 * list to the shared file object from ArquivoDominioBuilder.GetInstance().GetArquivo(). Callers go
 * Criar, then ComMovimentosConta, then CriarRegistro6000. Each entry's nested Registro6100 comes
 * from Registro6100Builder, working on the same movement.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    using Aggregates.FinanceirosAgg.MovimentosConta;
    using Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;

    public class Registro6000Builder
    {
        #region Private instance properties

        #region Movimentos Conta

        /// <summary>
        /// Holds the movements read by CriarRegistro6000. It stays null until ComMovimentosConta is
        /// called, so calling CriarRegistro6000 first makes the foreach throw a
        /// NullReferenceException.
        /// </summary>
        private IEnumerable<MovimentoConta> movimentosConta;

        #endregion

        #endregion    

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro6000Builder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro6000Builder(IEnumerable<MovimentoConta> movimentosConta)
        {
            this.MovimentosConta = movimentosConta;
        }

        /// <summary>
        /// Returns a fresh builder that shares the same collection reference. ComMovimentosConta
        /// therefore hands back a new instance, while the current one also keeps the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro6000Builder Build()
        {
            return new Registro6000Builder(this.MovimentosConta);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro6000Builder Criar()
        {
            return new Registro6000Builder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro6000Builder ComMovimentosConta(IEnumerable<MovimentoConta> movimentosConta)
        {
            this.MovimentosConta = movimentosConta;
            return this.Build();
        }

        // ReSharper disable once MemberCanBePrivate.Global
        public virtual IEnumerable<MovimentoConta> MovimentosConta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.movimentosConta; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.movimentosConta = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CriarRegistro6000()
        {
            List<Registro6000> lsRegistro6000 = new List<Registro6000>();

            // Produces one Registro6000 per movement, in enumeration order. An empty collection
            // yields an empty list, which is still passed on below.
            foreach (MovimentoConta movimento in this.MovimentosConta)
            {
                // Type, standard code, locator and RttFcont are fixed values here. Only the nested
                // Registro6100 depends on the movement.
                Registro6000 reg6000 = Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes.Registro6000.Criar()
                    .ComTipoLancamento("X")
                    .ComCodigoLancamentoPadrao(0)
                    .ComLocalizador(null)
                    .ComRttFcont(null)
                    .ComRegistro6100(Registro6100Builder.Criar().ComMovimentoConta(movimento).CriarRegistro6100());

                lsRegistro6000.Add(reg6000);
            }

            ArquivoDominioBuilder.GetInstance().GetArquivo().ComRegistro6000(lsRegistro6000);
        }
    }
}
