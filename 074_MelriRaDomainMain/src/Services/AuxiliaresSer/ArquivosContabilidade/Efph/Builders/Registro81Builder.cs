/*
 * Turns a fuel movement sheet (Folha) into one Registro81 per tank. Each record carries the
 * Registro82 entries that Registro82Builder builds from the same sheet and the counter
 * discontinuity list. Callers chain Criar, ComFolha and
 * ComDescontinuidadesEncerranteSubstituicaoPlaca, then call CriarRegistros81. Each Com* call sets
 * its value on the current builder and returns a new copy holding both properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro81Builder
    {
        #region Properties
        public virtual IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> DescontinuidadesEncerranteSubstituicaoPlaca { get; protected set; }
        public virtual Folha Folha { get; protected set; }
        #endregion
        #region Builders
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro81Builder()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro81Builder(IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesencerrantesubstituicaoplaca, Folha folha)
        {
            DescontinuidadesEncerranteSubstituicaoPlaca = descontinuidadesencerrantesubstituicaoplaca;
            Folha = folha;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro81Builder Build()
        {
            // Copies both current values into a new instance, so each Com* call returns a
            // different builder than the one it was called on; the older instance keeps the values
            // set so far.
            return new Registro81Builder(this.DescontinuidadesEncerranteSubstituicaoPlaca, this.Folha);
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro81Builder Criar()
        {
            return new Registro81Builder();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro81Builder ComDescontinuidadesEncerranteSubstituicaoPlaca(IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesencerrantesubstituicaoplaca)
        {
            this.DescontinuidadesEncerranteSubstituicaoPlaca = descontinuidadesencerrantesubstituicaoplaca;
            return this.Build();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro81Builder ComFolha(Folha folha)
        {
            this.Folha = folha;
            return this.Build();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Registro81> CriarRegistros81()
        {
            // Folha must be set, or reading Tanques throws NullReferenceException. Outgoing volume
            // is start minus end of day: for example, 5000 initial and 3200 final give 1800. Book
            // stock reuses VolumeDisponivel, and loss and gain are left null. Every tank gets
            // Registro82 entries built from all nozzles of the sheet, not only its own. ToList
            // builds the records once rather than on each enumeration.
            return this.Folha.Tanques.Select(a => Registro81.Criar().ComNumeroTanque(a.Numero).ComEstoqueInicioDia(a.VolumeInicial).ComVolumeRecebido(a.VolumeRecebido).ComVolumeDisponivel(a.VolumeDisponivel).ComVolumeSaidas(a.VolumeInicial - a.VolumeFinal).ComEstoqueEscritural(a.VolumeDisponivel).ComValorPerda(null).ComValorGanho(null).ComRegistros82(Registro82Builder.Criar().ComFolha(this.Folha).ComDescontinuidadesEncerranteSubstituicaoPlaca(this.DescontinuidadesEncerranteSubstituicaoPlaca).CriaRegistro82())).ToList();
        }
    }
}
