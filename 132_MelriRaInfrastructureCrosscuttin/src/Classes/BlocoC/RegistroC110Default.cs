/*
 * Builds one delimited text line from a record-type code, an information code and a free-text
 * complement. It also owns three lists of child records typed IRegistroC113, IRegistroC114 and
 * IRegistroC115. Children are made with the Criar methods and attached with the matching Adicionar
 * methods; creating one does not attach it. Contador adds the children's counts to the base count,
 * so a caller totalling lines gets this record and its whole subtree.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC110Default : Registro, IRegistroC110
    {
        private string _codInf;

        /// <summary>
        /// The lists start empty rather than null, so the Adicionar methods can append straight
        /// away.
        /// </summary>
        public RegistroC110Default()
        {
            RegistroC113 = new List<IRegistroC113>();
            RegistroC114 = new List<IRegistroC114>();
            RegistroC115 = new List<IRegistroC115>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C110"; }
        }

        public virtual string COD_INF
        {
            get
            {
                // The check runs on every read, so each Layout call appends another message while
                // the code stays blank; the blank value is still returned and formatted.
                if (string.IsNullOrWhiteSpace(_codInf))
                    Erros.Add("Campo Código da informação complementar não foi informado.");

                return _codInf;
            }
            set { _codInf = value; }
        }

        public virtual string TXT_COMPL { get; set; }

        public virtual List<IRegistroC113> RegistroC113 { get; set; }

        public virtual IRegistroC113 CriarRegistroC113()
        {
            return new RegistroC113Default();
        }

        public virtual void AdicionarRegistroC113(IRegistroC113 registroC113)
        {
            RegistroC113.Add(registroC113);
        }

        public virtual List<IRegistroC114> RegistroC114 { get; set; }

        public virtual IRegistroC114 CriarRegistroC114()
        {
            return new RegistroC114Default();
        }

        public virtual void AdicionarRegistroC114(IRegistroC114 registroC114)
        {
            RegistroC114.Add(registroC114);
        }

        public virtual List<IRegistroC115> RegistroC115 { get; set; }

        public virtual IRegistroC115 CriarRegistroC115()
        {
            return new RegistroC115Default();
        }

        public virtual void AdicionarRegistroC115(IRegistroC115 registroC115)
        {
            RegistroC115.Add(registroC115);
        }

        public override string Layout()
        {
            // The order of the formatted fields sets their order in the output line, with the
            // record-type code first.
            var registro =
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_INF, 6, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(TXT_COMPL, 255, true, true);

            return (registro + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                var count = base.Contador;
                // A null list adds zero. Example: base.Contador of 1, two C113 children counting 1
                // each and one C115 counting 1 give 4.
                count += RegistroC113 == null ? 0 : RegistroC113.Sum(r => r.Contador);
                count += RegistroC114 == null ? 0 : RegistroC114.Sum(r => r.Contador);
                count += RegistroC115 == null ? 0 : RegistroC115.Sum(r => r.Contador);

                return count;
            }
        }
    }
}
