/*
 * Represents the block 1 opening record, which owns the list of Registro1900 entries. New entries
 * come from CriarRegistro1900 and count only once passed to AdicionarRegistro1900. Contador totals
 * them, and IND_MOV, derived from that total, is the single field Layout writes after REG.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco1
{
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class Registro1001Default : NetFramework.File.Registro, IRegistro1001
    {
        #region Constructors

        /// <summary>
        /// Starts empty so AdicionarRegistro1900 works without further setup.
        /// </summary>
        public Registro1001Default()
        {
            Registro1900 = new List<IRegistro1900>();
        }

        #endregion

        #region IRegistro1001 Members

        #region IND_MOV

        public virtual IndicadorDeMovimento IND_MOV 
        {
            get
            {
                // Recomputed on each read from Contador, so the indicator written reflects the
                // entries present when Layout runs; only a total above 1 reports data informed.
                return Contador > 1 ? IndicadorDeMovimento.BlocoComDadosInformados : IndicadorDeMovimento.BlocoSemDadosInformados;
            }
        }

        #endregion

        #region Registro1900

        public virtual List<IRegistro1900> Registro1900 { get; set; }

        /// <summary>
        /// Returns a detached entry; it is neither counted nor written until passed to
        /// AdicionarRegistro1900.
        /// </summary>
        public virtual IRegistro1900 CriarRegistro1900()
        {
            return new Registro1900Default();
        }

        public virtual void AdicionarRegistro1900(IRegistro1900 registro1900)
        {
            Registro1900.Add(registro1900);
        }

        #endregion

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
            get { return "1001"; }
        }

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

        #region Contador

        /// <summary>
        /// A null list adds nothing here, but AdicionarRegistro1900 would then throw.
        /// </summary>
        public override int Contador
        {
            get
            {
                return
                    base.Contador +
                    (Registro1900 == null ? 0 : Registro1900.Sum(r => r.Contador));
            }
        }

        #endregion

        #endregion
    }
}
