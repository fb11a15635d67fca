/*
 * Opens block F and owns the F010 records beneath it. Its Contador adds each F010's Contador,
 * which in turn includes their F100 and F550 children. That total decides the IND_MOV flag that
 * Layout writes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoF
{
    public class RegistroF001Default : Registro, IRegistroF001
    {
        #region Constructors

        public RegistroF001Default()
        {
            // The list starts empty rather than null, so AdicionarRegistroF010 can add without a
            // check.
            RegistroF010 = new List<IRegistroF010>();
        }

        #endregion

        #region Implementation of IRegistroF001

        public virtual IndicadorDeMovimento IND_MOV
        {
            get
            {
                // Any total of 1 or less marks the block as having no data, as for an F001 with no
                // F010 children whose base count is 1.
                return Contador <= 1 ? IndicadorDeMovimento.BlocoSemDadosInformados : IndicadorDeMovimento.BlocoComDadosInformados;
            }
        }

        public virtual List<IRegistroF010> RegistroF010 { get; set; }

        public virtual IRegistroF010 CriarRegistroF010()
        {
            // Only builds the record; it is not counted until it is passed to
            // AdicionarRegistroF010.
            return new RegistroF010Default();
        }

        public virtual void AdicionarRegistroF010(IRegistroF010 registroF010)
        {
            RegistroF010.Add(registroF010);
        }

        #endregion

        #region Implementation of IRegistro

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "F001"; }
        }

        #endregion

        #region Overrides of Registro

        public override string Layout()
        {
            var layout = string.Empty +
                         REG.FormatarAlfanumericoEfdContribuicoes(4) +
                         ((int)IND_MOV).ToString(CultureInfo.InvariantCulture).FormatarNumericoEfdContribuicoes(1) +
                         Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion

        #region Overrides of Registro

        public override int Contador
        {
            get
            {
                // The null check covers the public setter assigning null; the count then falls
                // back to the base count alone.
                return base.Contador + (RegistroF010 == null ? 0 : RegistroF010.Sum(r => r.Contador));
            }
        }

        #endregion
    }
}
