/*
 * Represents a TrocaDisplay discontinuity for a nozzle's encerrante readings, holding who made the
 * replacement, the seals removed and applied, and the readings before and after it.
 * ObterRegistroB2 turns these values, together with the inherited break record, justification and
 * company reference, into a RegistroB2 and wraps it in a RegistroPafEcf. The full constructor
 * fills every property. The parameterless one fills none, so the properties must be set some other
 * way before ObterRegistroB2 is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public class DescontinuidadeEncerranteSubstituicaoPlaca : DescontinuidadeEncerrante
    {
        public DescontinuidadeEncerranteSubstituicaoPlaca(RegistroQuebraContinuidadeEncerrante registroQuebraContinuidadeEncerrante, Pessoa emitente, string justificativa, string medidasAdotadas,
            DateTime dataDaSubstituicao, string cnpjDaEmpresaQueEfetuouASubstituicao, string cpfDoTecnicoQueEfetuouASubstituicao, string nomeInterventor,
            IEnumerable<LacreBomba> numeroDosLacresRemovidos, IEnumerable<LacreBomba> numeroDosLacresAplicados, decimal valorEncerranteAntesSubstituicao, decimal valorEncerranteAposSubstituicao)
            :
            base(
                registroQuebraContinuidadeEncerrante, MotivoDescontinuidade.TrocaDisplay, justificativa, medidasAdotadas)
        {
            // Only the emitente's CpfCnpj is kept, not the Pessoa itself, so emitente must not be
            // null here or the dereference throws.
            CNPJEmitente = emitente.CpfCnpj;
            DataDaSubstituicao = dataDaSubstituicao;
            CNPJDaEmpresaQueEfetuouASubstituicao = cnpjDaEmpresaQueEfetuouASubstituicao;
            CPFDoTecnicoQueEfetuouASubstituicao = cpfDoTecnicoQueEfetuouASubstituicao;
            NomeInterventor = nomeInterventor;
            // The seal sequences are stored as references and are first enumerated later, when
            // ObterRegistroB2 joins them, so they must still be enumerable at that point.
            NumeroDosLacresRemovidos = numeroDosLacresRemovidos;
            NumeroDosLacresAplicados = numeroDosLacresAplicados;
            ValorEncerranteAntesSubstituicao = valorEncerranteAntesSubstituicao;
            ValorEncerranteAposSubstituicao = valorEncerranteAposSubstituicao;
        }

        /// <summary>
        /// Leaves every property at its default value, including null for the seal sequences and
        /// strings.
        /// </summary>
        public DescontinuidadeEncerranteSubstituicaoPlaca()
        {
        }

        public virtual System.DateTime DataDaSubstituicao { get; protected set; }

        public virtual string CNPJEmitente { get; protected set; }

        public virtual string CNPJDaEmpresaQueEfetuouASubstituicao { get; protected set; }

        public virtual string CPFDoTecnicoQueEfetuouASubstituicao { get; protected set; }

        public virtual string NomeInterventor { get; protected set; }

        public virtual IEnumerable<LacreBomba> NumeroDosLacresRemovidos { get; protected set; }

        public virtual IEnumerable<LacreBomba> NumeroDosLacresAplicados { get; protected set; }

        public virtual decimal ValorEncerranteAntesSubstituicao { get; protected set; }

        public virtual decimal ValorEncerranteAposSubstituicao { get; protected set; }

        /// <summary>
        /// Takes the pump and nozzle numbers from the inherited QuebraContinuidadeEncerrante and
        /// the justification from the base class, so both must be set before this is called.
        /// </summary>
        public virtual RegistroPafEcf ObterRegistroB2()
        {
            var b2 = new RegistroB2(
                CNPJEmitente,
                QuebraContinuidadeEncerrante.NumeroBomba,
                QuebraContinuidadeEncerrante.NumeroBico,
                DataDaSubstituicao,
                Justificativa,
                CNPJDaEmpresaQueEfetuouASubstituicao,
                CPFDoTecnicoQueEfetuouASubstituicao,
                string.Join(";", NumeroDosLacresRemovidos.Select(x => x.Numero)),
                string.Join(";", NumeroDosLacresAplicados.Select(x => x.Numero)),
                ValorEncerranteAntesSubstituicao,
                ValorEncerranteAposSubstituicao);

            // Each call builds a new record stamped with the local time of that call, so repeated
            // calls give different timestamps.
            var registroPafEcf = new RegistroPafEcf(b2, DateTime.Now, EmpresaReferencia, default(ObjectId));

            return registroPafEcf;
        }
    }
}
