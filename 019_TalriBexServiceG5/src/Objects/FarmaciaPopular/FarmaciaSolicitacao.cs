/*
 * Top of the nested FarmaciaPopular objects: its FarmaciaAutorizacao leads on through
 * FarmaciaConfirmacao, FarmaciaConfirmacaoAutorizacao, FarmaciaRecebimento,
 * FarmaciaConfirmacaoRecebimento, FarmaciaEstorno and FarmaciaConfirmacaoEstorno.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaSolicitacao
    {
        public int Id { get; set; }
        public string CodigoSolicitacao { get; set; }
        /// <summary>
        /// DataEmissaoReceita is non-nullable; CpfPaciente and CrmMedico are strings, so leading
        /// zeros and punctuation stay as entered.
        /// </summary>
        public DateTime DataEmissaoReceita { get; set; }
        public string CpfPaciente { get; set; }
        public string CrmMedico { get; set; }
        public string UfCrmMedico { get; set; }
        public string DnaEstacao { get; set; }
        public FarmaciaAutorizacao FarmaciaAutorizacao { get; set; }
        public FarmaciaSolicitacaoVendedor FarmaciaSolicitacaoVendedor { get; set; }
        public int FarmaciaSolicitacaoVendedorId { get; set; }
        public IList<FarmaciaMedicamento> Medicamentos { get; set; }
    }
}
