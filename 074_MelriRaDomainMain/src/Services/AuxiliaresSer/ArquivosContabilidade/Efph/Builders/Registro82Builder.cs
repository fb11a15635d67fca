/*
 * Builds the Registro82 entries for a fuel sheet in one pass over its nozzles, pairing each nozzle
 * with the counter discontinuities recorded on the sheet's day. A nozzle with matching
 * discontinuities yields one entry per match, carrying the intervention details. When the day has
 * no discontinuity, each nozzle yields one entry with zeroed and null intervention fields. Setup
 * uses the same Criar, Com*, then CriaRegistro82 chain as Registro81Builder, and each Com* call
 * returns a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro82Builder
    {
        #region Propriedades
        public virtual Folha Folha { get; protected set; }
        public virtual IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> DescontinuidadesEncerranteSubstituicaoPlaca { get; protected set; }
        #endregion
        #region Builders
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro82Builder()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro82Builder(Folha folha, IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesencerrantesubstituicaoplaca)
        {
            this.Folha = folha;
            this.DescontinuidadesEncerranteSubstituicaoPlaca = descontinuidadesencerrantesubstituicaoplaca;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro82Builder Build()
        {
            // Returns a new builder holding both current values, so the caller's chain continues
            // on the copy.
            return new Registro82Builder(this.Folha, this.DescontinuidadesEncerranteSubstituicaoPlaca);
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro82Builder Criar()
        {
            return new Registro82Builder();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro82Builder ComFolha(Folha folha)
        {
            this.Folha = folha;
            return this.Build();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro82Builder ComDescontinuidadesEncerranteSubstituicaoPlaca(IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesencerrantesubstituicaoplaca)
        {
            this.DescontinuidadesEncerranteSubstituicaoPlaca = descontinuidadesencerrantesubstituicaoplaca;
            return this.Build();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Registro82> CriaRegistro82()
        {
            var registro82s = new List<Registro82>();


            foreach (var bico in this.Folha.Bicos)
            {
                // Keeps only discontinuities whose replacement falls on the sheet's calendar day,
                // comparing dates without the time. The filter does not depend on the nozzle and
                // is lazy, so it runs again for each nozzle, and again inside Any and the loop
                // below. A null collection makes Where throw ArgumentNullException.
                var lista = this.DescontinuidadesEncerranteSubstituicaoPlaca.Where(a => a.DataDaSubstituicao.Date.Equals(this.Folha.Data.Date));

                if (HelperObject.IsNotNull(lista) && lista.Any())
                {
                    foreach (var descontinuidadeEncerranteSubstituicaoPlaca in lista)
                    {
                        // The nozzle number is read from the RegistroB2 data held by each
                        // discontinuity.
                        var registroB2 = HelperObject.To<RegistroB2>(descontinuidadeEncerranteSubstituicaoPlaca.ObterRegistroB2());
                        if (registroB2.NumeroDoBico == bico.Numero)
                        {
                            // The intervention number is the increment counter of the
                            // discontinuity's MongoDB ObjectId, and the movement text is the
                            // description of its reason enum. Counter readings, calibrations and
                            // sales come from the nozzle.
                            registro82s.Add(Registro82.Criar()
                                .ComNumeroBico(registroB2.NumeroDoBico)
                                .ComNumeroIntervencao((int)descontinuidadeEncerranteSubstituicaoPlaca.Id.Increment)
                                .ComMovimentoIntervencao(HelperEnum.RetornarDescricao(descontinuidadeEncerranteSubstituicaoPlaca.MotivoDescontinuidade))
                                .ComNomeInterventor(descontinuidadeEncerranteSubstituicaoPlaca.NomeInterventor)
                                .ComCnpjEmpresa(descontinuidadeEncerranteSubstituicaoPlaca.CNPJDaEmpresaQueEfetuouASubstituicao)
                                .ComCpfTecnico(descontinuidadeEncerranteSubstituicaoPlaca.CPFDoTecnicoQueEfetuouASubstituicao)
                                .ComLeituraInicialContador(bico.EncerranteInicial)
                                .ComLeituraFinalContador(bico.EncerranteFinal)
                                .ComAfericoesBomba(bico.VolumeAfericoes)
                                .ComVendasBico(bico.ValorVolumeVendasEfph)
                            );
                        }
                    }

                    // Skips the placeholder: when the day has any discontinuity, a nozzle that
                    // matches none of them gets no entry. For example, a day with one
                    // discontinuity on nozzle 3 and sheet nozzles 1 and 3 gives a single entry,
                    // for nozzle 3.
                    continue;
                }

                // Reached only when the day has no discontinuity. The entry reports nozzle number
                // 0 and no intervention, but still carries the nozzle's readings and sales.
                registro82s.Add(Registro82.Criar()
                    .ComNumeroBico(0)
                    .ComNumeroIntervencao(0)
                    .ComMovimentoIntervencao(null)
                    .ComNomeInterventor(null)
                    .ComCnpjEmpresa(null)
                    .ComCpfTecnico(null)
                    .ComLeituraInicialContador(bico.EncerranteInicial)
                    .ComLeituraFinalContador(bico.EncerranteFinal)
                    .ComAfericoesBomba(bico.VolumeAfericoes)
                    .ComVendasBico(bico.ValorVolumeVendasEfph)
                );
            }



            return registro82s;
        }
    }
}
