/*
 * Models the C420 record, a partial totalizer under C405 that owns a list of C425 item records.
 * Its getters check the totalizer code and the accumulated value when read, so Layout triggers the
 * validation. Contador adds the C425 counts to the base count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC420Default : Registro, IRegistroC420
    {
        /// <summary>
        /// Starting with an empty list lets AdicionarRegistroC425 and the Contador sum work right
        /// away.
        /// </summary>
        public RegistroC420Default()
        {
            RegistroC425 = new List<IRegistroC425>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "C420";

        private string _codTotPar;
        public virtual string COD_TOT_PAR
        {
            get
            {
                // Null, empty and whitespace-only codes all count as missing, and the value is
                // still returned and written.
                if (string.IsNullOrWhiteSpace(_codTotPar))
                {
                    Erros.Add("Campo Código do totalizador não foi informado.");
                }

                return _codTotPar;
            }
            set { _codTotPar = value; }
        }

        private decimal _vlrAcumTot;
        public virtual decimal VLR_ACUM_TOT
        {
            get
            {
                // Only negative values are rejected; zero passes this check despite the wording of
                // the message.
                if (_vlrAcumTot < 0)
                {
                    Erros.Add("Campo Valor acumulado no totalizador inválido ou igual a zero.");
                }

                return _vlrAcumTot;
            }
            set { _vlrAcumTot = value; }
        }

        private int? _nrTot;
        public virtual int? NR_TOT
        {
            get { return _nrTot; }
            set { _nrTot = value; }
        }

        private string _descrNrTot;
        public virtual string DESCR_NR_TOT
        {
            // Equals(0) on the nullable field is true only when NR_TOT holds 0. So NR_TOT 0 writes
            // an empty description, while NR_TOT null or 3 writes the stored text.
            get { return _nrTot.Equals(0) ? string.Empty : _descrNrTot; }
            set { _descrNrTot = value; }
        }

        public virtual List<IRegistroC425> RegistroC425 { get; set; }
        /// <summary>
        /// Returns an unattached child, which is only written and counted after
        /// AdicionarRegistroC425.
        /// </summary>
        public virtual IRegistroC425 CriarRegistroC425()
        {
            return new RegistroC425Default();
        }
        public virtual void AdicionarRegistroC425(IRegistroC425 registroC425)
        {
            RegistroC425.Add(registroC425);
        }

        public override string Layout()
        {
            // COD_TOT_PAR and VLR_ACUM_TOT are read here, so their errors are recorded only when
            // the line is built.
            var layout =
                string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_TOT_PAR, 7, false, true) +
                Formatos.FormatarNumericoSpedFiscal(VLR_ACUM_TOT, 0, 2) +
                Formatos.FormatarAlfanumericoSpedFiscal(NR_TOT, 2) +
                Formatos.FormatarAlfanumericoSpedFiscal(DESCR_NR_TOT, 255, true) +
            Formatos.Delimitador;

            return layout.Trim();
        }

        public override int Contador
        {
            // The ?? 0 keeps the count at base.Contador if RegistroC425 was set to null.
            get
                =>
                    base.Contador +
                    (RegistroC425?.Sum(r => r.Contador) ?? 0);
                      
        }
    }
}
