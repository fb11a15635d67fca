/*
 * Models the optional G130 register, which describes a fiscal document by issuer indicator,
 * participant, model, series, number, key, date and NUM_DA, and holds a list of G140 child
 * registers. The required text fields report a missing value to Erros when they are read, so
 * validation takes place as Layout reads them. Contador adds every attached G140's count to the
 * register's own count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoG
{
    public class RegistroG130Default: Registro, IRegistroG130
    {
        #region IRegistroG130

        /// <summary>
        /// The backing list is readonly and created here, so this class's code never sees it as
        /// null.
        /// </summary>
        public RegistroG130Default()
        {
            _registroG140 = new List<IRegistroG140>();
        }

        private string _codPart;
        private string _codMod;
        private readonly List<IRegistroG140> _registroG140;

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override string REG
        {
            get { return "G130"; }
        }

        public virtual EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        public virtual string COD_PART
        {
            get
            {
                // Reading COD_PART while it is null, empty or whitespace calls Erros.Add each time
                // and still returns the raw value; COD_MOD below follows the same rule.
                if (string.IsNullOrWhiteSpace(_codPart))
                {
                    Erros.Add("Campo Código do participante não foi informado.");
                }

                return _codPart;
            }
            set { _codPart = value; }
        }

        public virtual string COD_MOD
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codMod))
                {
                    Erros.Add("Campo Código do modelo não foi informado.");
                }

                return _codMod;
            }
            set { _codMod = value; }
        }

        public virtual string SERIE { get; set; }

        public virtual long NUM_DOC { get; set; }

        public virtual string CHV_NFE_CTE { get; set; }

        public virtual DateTime DT_DOC { get; set; }

        public virtual string NUM_DA { get; set; }

        /// <summary>
        /// Exposes the children through ToListEmptyWhenNull, while AdicionarRegistroG140 writes
        /// straight to the private list.
        /// </summary>
        public virtual List<IRegistroG140> RegistroG140 => _registroG140.ToListEmptyWhenNull();

        /// <summary>
        /// Builds a G140 without attaching it; pass it to AdicionarRegistroG140 so that Contador
        /// includes it.
        /// </summary>
        public virtual IRegistroG140 CriarRegistroG140()
        {
            return new RegistroG140Default();
        }

        public virtual void AdicionarRegistroG140(IRegistroG140 registroG140)
        {
            _registroG140.Add(registroG140);
        }

        #endregion IRegistroG130

        #region Base

        public override string Layout()
        {
            string bloco = string.Empty;
            bloco += REG.FormatarAlfanumericoSpedFiscal(4);
            // IND_EMIT is cast to its integer value before it is formatted with length 1.
            bloco += ((int)IND_EMIT).FormatarAlfanumericoSpedFiscal(1);
            // The lengths passed are 60 for COD_PART, 2 for COD_MOD, 3 for SERIE, 9 for NUM_DOC
            // and 44 for the key; reordering these lines changes the field order in the output.
            bloco += COD_PART.FormatarAlfanumericoSpedFiscal(60);
            bloco += COD_MOD.FormatarAlfanumericoSpedFiscal(2);
            bloco += SERIE.FormatarAlfanumericoSpedFiscal(3);
            bloco += NUM_DOC.FormatarNumericoSpedFiscal(9);
            bloco += CHV_NFE_CTE.FormatarAlfanumericoSpedFiscal(44);
            bloco += DT_DOC.FormatarDataSpedFiscal();
            bloco += NUM_DA.FormatarAlfanumericoSpedFiscal(0);
            bloco += Formatos.Delimitador;
            return bloco.Trim();
        }

        public override int Contador => base.Contador + (_registroG140?.Sum(r => r.Contador) ?? 0);

        #endregion Base
    }
}
