/*
 * Keeps the request's prescriber, patient, prescription date and station exactly as given, with no
 * checks, along with a list of medicines that callers fill after construction.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects
{
    /// <summary>
    /// The request to the popular-pharmacy programme: prescriber, patient, prescription date, the
    /// station and the medicines asked for.
    /// </summary>
    public class Solicitacao
    {
        public Solicitacao(string codigo, string prescritorCrm, string prescritorUf, string pacienteCpf, DateTime dataPrescricao,
            string dnaEstacao)
        {
            Codigo = codigo;
            PrescritorCrm = prescritorCrm;
            PrescritorUf = prescritorUf;
            PacienteCpf = pacienteCpf;
            DataPrescricao = dataPrescricao;
            DnaEstacao = dnaEstacao;
        }

        public string Codigo { get; }
        public string PrescritorCrm { get; }
        public string PrescritorUf { get; }
        public string PacienteCpf { get; }
        public DateTime DataPrescricao { get; }
        public string DnaEstacao { get; }
        /// <summary>
        /// Created with each instance, so every new request starts with no medicines. The property
        /// has no setter, so the list can be filled but never swapped.
        /// </summary>
        public IList<Medicamento> Medicamentos { get; } = new List<Medicamento>();
    }
}
