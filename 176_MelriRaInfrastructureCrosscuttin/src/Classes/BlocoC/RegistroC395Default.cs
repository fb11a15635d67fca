/*
 * Represents the C395 header of a consumer sales document and owns its list of C396 item lines.
 * Getters validate model, participant, number, date and total by appending to Erros while still
 * returning the stored value, and SER substitutes a default when blank. Callers create children
 * with CriarRegistroC396, fill them, and pass them to AdicionarRegistroC396. That call needs
 * RegistroC396 to have been assigned a list first, since no constructor here sets it. Layout
 * writes only the header fields, and Contador adds the children's counts to the base count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    /// <summary>
    /// Nota Fiscal de Venda a Consumidor N° 02, 2D, 2E (Contábil)
    /// </summary>
    public class RegistroC395Default : Registro, IRegistroC395
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "C395";

        private string _codMod;
        public virtual string COD_MOD
        {
            get
            {
                // Only the models listed in the string passed to StringIn are accepted; any other
                // value is logged as an error and still returned.
                if (!_codMod.StringIn("02-2D-2E"))
                {
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codMod;
            }
            set { _codMod = value; }
        }

        private string _codPart;
        public virtual string COD_PART
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codPart))
                {
                    Erros.Add("Campo Código do participante não foi informado.");
                }

                return _codPart;
            }
            set { _codPart = value; }
        }

        private string _ser;
        public virtual string SER
        {
            get
            {
                // A null, empty or blank series is reported as "000" rather than raising an error,
                // so Layout never receives an empty series.
                return !string.IsNullOrWhiteSpace(_ser) ? _ser : "000";
            }
            set
            {
                _ser = value;
            }
        }

        public virtual string SUB_SER { get; set; }
        
        private long _numDoc;
        public virtual long NUM_DOC
        {
            get
            {
                // Zero is the default of a long, so a document number that was never assigned is
                // caught here.
                if (_numDoc.Equals(0L))
                {
                    Erros.Add("Campo Número do documento não foi informado.");
                }

                return _numDoc;
            }
            set { _numDoc = value; }
        }

        private DateTime _dtDoc;
        public virtual DateTime DT_DOC
        {
            get
            {
                // Only the Date part is compared; an unassigned DateTime defaults to MinValue and
                // is flagged.
                if (_dtDoc.Date == DateTime.MinValue)
                {
                    Erros.Add("Campo Data do documento não foi informado.");
                }

                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        private decimal _vlDoc;
        public virtual decimal VL_DOC
        {
            get
            {
                if (_vlDoc < 0)
                {
                    Erros.Add("Campo Valor total do documento fiscal inválido.");
                }

                return _vlDoc;
            }
            set { _vlDoc = value; }
        }


        public List<IRegistroC396> RegistroC396 { get; set; }
        /// <summary>
        /// Returns a new, detached child; it joins RegistroC396 only once AdicionarRegistroC396 is
        /// called with it.
        /// </summary>
        public IRegistroC396 CriarRegistroC396()
        {
            return new RegistroC396Default();
        }
        public void AdicionarRegistroC396(IRegistroC396 registroC396)
        {
            RegistroC396.Add(registroC396);
        }

        public override string Layout()
        {
            return (string.Empty + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + COD_MOD.FormatarAlfanumericoEfdContribuicoes(2, true)
                + COD_PART.FormatarAlfanumericoEfdContribuicoes(60, true)
                + SER.FormatarAlfanumericoEfdContribuicoes(3, true)
                + SUB_SER.FormatarAlfanumericoEfdContribuicoes(2, true)
                + NUM_DOC.FormatarAlfanumericoEfdContribuicoes(6)
                + DT_DOC.FormatarDataEfdContribuicoes()
                + VL_DOC.FormatarNumericoEfdContribuicoes(0, 2, true) + Formatos.Delimitador).Trim();
        }


        public override int Contador
        {
            get
            {
                // A null list counts as zero. Example: a base count of 1 plus three C396 children
                // whose Contador is 1 each gives 4.
                return base.Contador + (RegistroC396 == null ? 0 : RegistroC396.Sum(r => r.Contador));
            }
        }
    }
}
