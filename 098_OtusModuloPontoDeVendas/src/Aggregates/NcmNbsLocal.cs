/*
 * Wraps an NCMNBS record in a flat read model of its code, source label and national, municipal
 * and state rates. Criar gives an empty carrier. ComNcmNbs or ComNcmNbsDto stores the record on
 * that carrier, and Build returns a separate instance filled by the private constructor.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class NcmNbsLocal
    {
        private NcmNbsLocal() { }

        /// <summary>
        /// The record must be non-null because its members are read directly. Fonte joins source
        /// and key with one space, so "X" and "1" give "X 1". Without an NBS form the municipal
        /// rate is 0, and without an NCM form the state rate is 0.
        /// </summary>
        private NcmNbsLocal(NCMNBS ncmnbs)
        {
            NcmNbs = ncmnbs;

            this.Codigo = ncmnbs.Codigo;
            this.Fonte = string.Format("{0} {1}", ncmnbs.Fonte, ncmnbs.Chave);
            this.Aliquota = ncmnbs.AliquotaNacional;
            this.AliquotaMunicipal = ncmnbs.To<NBS>()?.AliquotaMunicipal ?? 0;
            this.AliquotaEstadual = ncmnbs.To<NCM>()?.AliquotaEstadual ?? 0;
        }

        public string Codigo { get; protected set; }

        public string Fonte { get; protected set; }

        public decimal Aliquota { get; protected set; }

        public decimal AliquotaMunicipal { get; protected set; }

        public decimal AliquotaEstadual { get; protected set; }

        public NCMNBS NcmNbs { get; protected set; }

        public static NcmNbsLocal Criar()
        {
            return new NcmNbsLocal();
        }

        public NcmNbsLocal ComNcmNbsDto(NCMNBSDto ncmnbsDto)
        {
            // Turns the DTO into a domain record first, then builds just as ComNcmNbs does.
            NcmNbs = NCMNBSProjection.Morfar(ncmnbsDto);
            return Build();
        }

        public NcmNbsLocal ComNcmNbs(NCMNBS ncmnbs)
        {
            NcmNbs = ncmnbs;
            return Build();
        }

        private NcmNbsLocal Build()
        {
            return new NcmNbsLocal(NcmNbs);
        }
    }
}
