/*
 * Supplies a stateless builder for Registro21C records whose output method returns an empty
 * sequence, while Criar and Build each just create a new instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro21CBuilder
    {
        #region Constructors

        /// <summary>
        /// Private, so instances come only from Criar or Build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro21CBuilder() {}

        #endregion


        #region Methods

        /// <summary>
        /// There is no state to carry over, so the new instance is equivalent to one from Criar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro21CBuilder Build()
        {
            return new Registro21CBuilder();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro21CBuilder Criar()
        {
            return new Registro21CBuilder();
        }


        /// <summary>
        /// Returns Enumerable.Empty rather than null, so callers that enumerate it see zero
        /// records.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Registro21C> CriarRegistros21C()
        {
            return Enumerable.Empty<Registro21C>();
        }
        
        #endregion


    }
}
