/*
 * Models a K210 record with start and end dates, a document code, an origin item code and its
 * quantity, plus a list of K215 child records. The K215 list is created in the constructor, so its
 * add methods append without a null check, unlike K100's optional lists. Layout writes only this
 * record's fields, while Contador adds the children's counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK210Default : Registro, IRegistroK210
    {
        public RegistroK210Default()
        {
            this.RegistroK215 = new List<IRegistroK215>();
        }

        public override string REG
        {
            get { return "K210"; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public DateTime DT_INI_OS { get; set; }

        public DateTime DT_FIN_OS { get; set; }

        public string COD_DOC_OS { get; set; }

        public string COD_ITEM_ORI { get; set; }

        public decimal QTD_ORI { get; set; }

        public List<IRegistroK215> RegistroK215 { get; set; }

        /// <summary>
        /// Virtual so a subclass can return another K215 implementation; the result is not attached
        /// until passed to AdicionarRegistroK215.
        /// </summary>
        public virtual IRegistroK215 CriarRegistroK215()
        {
            return new RegistroK215Default();
        }

        public void AdicionarRegistroK215(IRegistroK215 registroK215)
        {
            this.RegistroK215.Add(registroK215);
        }

        public void AdicionarRegistroK215(IEnumerable<IRegistroK215> registrosK215)
        {
            this.RegistroK215.AddRange(registrosK215);
        }

        /// <summary>
        /// Appends REG, both dates, COD_DOC_OS, COD_ITEM_ORI and QTD_ORI in that order, then the
        /// delimiter; K215 children are not rendered here.
        /// </summary>
        public override string Layout()
        {
            var layout = Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            layout += Formatos.FormatarDataSpedFiscal(DT_INI_OS);
            layout += Formatos.FormatarDataSpedFiscal(DT_FIN_OS);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(COD_DOC_OS, 30, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(COD_ITEM_ORI, 60, true, true);
            layout += Formatos.FormatarNumericoSpedFiscal(QTD_ORI, 0, 6, true);
            layout += Formatos.Delimitador;
            return layout.Trim();
        }

        /// <summary>
        /// This record's own count from Registro plus each K215 child's Contador; a null list adds
        /// 0. For example, three K215 children reporting 1 each add 3.
        /// </summary>
        public override int Contador
        {
            get
            {
                return base.Contador +
                       (this.RegistroK215?.Sum(r => r.Contador) ?? 0);
            }
        }
    }
}
