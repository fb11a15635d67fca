/*
 * Holds IPI values set through chained Com calls after Criar, and flattens them into a text key
 * with ObterChave.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class Ipi
    {
        #region Propriedades
        public virtual string cstEnt { get; set; }
        public virtual string cstSai { get; set; }
        public virtual decimal aliqIPI { get; set; }
        public virtual string codenq { get; set; }
        public virtual string ex { get; set; }
        #endregion

        #region Construtor
        public static Ipi Criar()
        {
            return new Ipi();
        }

        /// <summary>
        /// Each Com method assigns one property and returns this same instance, so calls can be
        /// chained.
        /// </summary>
        public virtual Ipi ComCstEnt(string cstEnt)
        {
            this.cstEnt = cstEnt;
            return this;
        }

        public virtual Ipi ComCstSai(string cstSai)
        {
            this.cstSai = cstSai;
            return this;
        }

        public virtual Ipi ComAliqIPI(decimal aliqIPI)
        {
            this.aliqIPI = aliqIPI;
            return this;
        }

        public virtual Ipi ComCodenq(string codenq)
        {
            this.codenq = codenq;
            return this;
        }

        public virtual Ipi ComEx(string ex)
        {
            this.ex = ex;
            return this;
        }


        /// <summary>
        /// Joins cstEnt, cstSai, the rate and codenq with no separator, and leaves ex out. G29
        /// drops trailing zeros, so cstEnt "00", cstSai "50", rate 5.00m and codenq "999" give
        /// "00505999".
        /// </summary>
        public virtual string ObterChave()
        {
            return string.Format("{0}{1}{2}{3}",
                   this.cstEnt,
                   this.cstSai,
                   this.aliqIPI.ToString("G29"),
                   this.codenq
                );
        }

        /// <summary>
        /// Criar goes through this constructor, so CriarRelacionamentosPadroes runs for each
        /// instance before any Com call.
        /// </summary>
        public Ipi()
        {
            this.CriarRelacionamentosPadroes();
        }
        #endregion
    }
}
