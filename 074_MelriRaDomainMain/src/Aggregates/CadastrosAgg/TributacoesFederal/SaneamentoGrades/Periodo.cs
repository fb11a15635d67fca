/*
 * Models a tax period whose properties are set by chained Com calls after Criar, each returning
 * the same instance. ObterChave builds a text key from the annex, the ICMS percentage and the keys
 * of the CBS, IBS and selective-tax components. Both validity dates are left out of that key, so
 * periods that differ only in their dates give equal keys.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class Periodo
    {
        #region Propriedades
        public virtual string anexo { get; set; }
        public virtual DateTime vigenciaInicial { get; set; }
        public virtual DateTime vigenciaFinal { get; set; }
        public virtual decimal percentualIcmsUtilizado { get; set; }
        public virtual Cbs cbs { get; set; }
        public virtual Ibs ibs { get; set; }
        public virtual ImpostoSeletivo impostoSeletivo { get; set; }        
        #endregion

        #region Construtor
        public static Periodo Criar()
        {
            return new Periodo();
        }

        public virtual Periodo ComVigenciaInicial(DateTime vigenciaInicial)
        {
            this.vigenciaInicial = vigenciaInicial;
            return this;
        }

        public virtual Periodo ComVigenciaFinal(DateTime vigenciaFinal)
        {
            this.vigenciaFinal = vigenciaFinal;
            return this;
        }

        public virtual Periodo ComAnexo(string anexo)
        {
            this.anexo = anexo;
            return this;
        }

        public virtual Periodo ComPercentualIcmsUtilizado(decimal percentualIcmsUtilizado)
        {
            this.percentualIcmsUtilizado = percentualIcmsUtilizado;
            return this;
        }

        public virtual Periodo ComCbs(Cbs cbs)
        {
            this.cbs = cbs;
            return this;
        }

        public virtual Periodo ComIbs(Ibs ibs)
        {
            this.ibs = ibs;
            return this;
        }

        public virtual Periodo ComImpostoSeletivo(ImpostoSeletivo impostoSeletivo)
        {
            this.impostoSeletivo = impostoSeletivo;
            return this;
        }

        /// <summary>
        /// The annex comes first, then the percentage in G29 form, so anexo "I" with 18.00m starts
        /// "I18". Each component's own ObterChave follows, in CBS, IBS, selective-tax order. When
        /// HelperObject.IsNotNull rejects a component, an empty string takes its place, and the
        /// remaining keys follow straight after.
        /// </summary>
        public virtual string ObterChave()
        {
            return string.Concat(
                   string.Format("{0}{1}",
                       this.anexo,
                       this.percentualIcmsUtilizado.ToString("G29")),
                   string.Format("{0}", HelperObject.IsNotNull(this.cbs) ? this.cbs.ObterChave() : string.Empty),
                   string.Format("{0}", HelperObject.IsNotNull(this.ibs) ? this.ibs.ObterChave() : string.Empty),
                   string.Format("{0}", HelperObject.IsNotNull(this.impostoSeletivo) ? this.impostoSeletivo.ObterChave() : string.Empty)
                );
        }

        /// <summary>
        /// Criar calls this constructor, so CriarRelacionamentosPadroes runs before any builder
        /// method sets a value.
        /// </summary>
        public Periodo()
        {
            this.CriarRelacionamentosPadroes();
        }
        #endregion
    }
}
