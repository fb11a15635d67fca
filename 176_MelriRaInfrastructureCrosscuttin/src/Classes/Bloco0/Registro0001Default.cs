/*
 * Represents the block 0 indicator record that owns the child records counted under it. Children
 * are created by the Criar methods and, for the list-valued ones, appended through the Adicionar
 * methods. Contador walks them to total the lines, and IND_MOV, derived from that total, is the
 * one field Layout writes after REG.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class Registro0001Default : NetFramework.File.Registro, IRegistro0001
    {
        #region Constructors

        /// <summary>
        /// The three lists start empty so the Adicionar methods can append at once; Registro0035
        /// and Registro0110 stay null until their Criar methods run.
        /// </summary>
        public Registro0001Default()
        {
            Registro0100 = new List<IRegistro0100>();
            Registro0140 = new List<IRegistro0140>();
            Registro0500 = new List<IRegistro0500>();
        }

        #endregion

        #region Base Members

        #region Ocorrencia

        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        #endregion

        #region REG

        public override string REG
        {
            get { return "0001"; }
        }

        #endregion

        #region Contador

        /// <summary>
        /// Each child is skipped when null, so an unset single record or a list replaced by null
        /// adds nothing to the total.
        /// </summary>
        public override int Contador
        {
            get
            {
                return
                    base.Contador +
                    (Registro0035 == null ? 0 : Registro0035.Contador) + 
                    (Registro0100 == null ? 0 : Registro0100.Sum(r => r.Contador)) +
                    (Registro0110 == null ? 0 : Registro0110.Contador) +
                    (Registro0140 == null ? 0 : Registro0140.Sum(r => r.Contador)) +
                    (Registro0500 == null ? 0 : Registro0500.Sum(r => r.Contador));
            }
        }

        #endregion

        #endregion

        #region IRegistro0001 Members

        #region IND_MOV

        public virtual IndicadorDeMovimento IND_MOV 
        {
            get
            {
                // Derived from Contador on every read and has no setter, so it follows the
                // children present when Layout runs; only a total above 1 reports data informed.
                return Contador > 1 ? IndicadorDeMovimento.BlocoComDadosInformados : IndicadorDeMovimento.BlocoSemDadosInformados;
            }
        }

        #endregion

        #region Registro0035

        public virtual IRegistro0035 Registro0035 { get; set; }

        public virtual void CriarRegistro0035()
        {
            Registro0035 = new Registro0035Default();
        }

        #endregion

        #region Registro0100

        public virtual List<IRegistro0100> Registro0100 { get; set; }

        /// <summary>
        /// Only builds the record; it is neither counted nor written until passed to
        /// AdicionarRegistro0100.
        /// </summary>
        public virtual IRegistro0100 CriarRegistro0100()
        {
            return new Registro0100Default();
        }

        /// <summary>
        /// Throws if Registro0100 was set to null, even though Contador tolerates a null list.
        /// </summary>
        public virtual void AdicionarRegistro0100(IRegistro0100 registro0100)
        {
            Registro0100.Add(registro0100);
        }

        #endregion

        #region Registro0110

        public virtual IRegistro0110 Registro0110 { get; set; }

        public virtual void CriarRegistro0110()
        {
            Registro0110 = new Registro0110Default();
        }

        #endregion

        #region Registro0140

        public virtual List<IRegistro0140> Registro0140 { get; set; }

        public virtual IRegistro0140 CriarRegistro0140()
        {
            return new Registro0140Default();
        }

        public virtual void AdicionarRegistro0140(IRegistro0140 registro0140)
        {
            Registro0140.Add(registro0140);
        }

        #endregion

        #region Registro0500

        /// <summary>
        /// This list has no Criar method, so callers build IRegistro0500 instances themselves
        /// before adding them.
        /// </summary>
        public List<IRegistro0500> Registro0500 { get; set; }

        public void AdicionarRegistro0500(IRegistro0500 registro0500)
        {
            Registro0500.Add(registro0500);
        }

        #endregion

        #endregion

        #region Layout

        public override string Layout()
        {
            var layout =
                string.Empty +
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                Formatos.FormatarNumericoEfdContribuicoes(((int)IND_MOV).ToString(System.Globalization.CultureInfo.InvariantCulture), 1, true) +
                Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion
    }
}
