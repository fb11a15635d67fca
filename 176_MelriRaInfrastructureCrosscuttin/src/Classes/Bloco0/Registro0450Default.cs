/*
 * Models a 0450 record pairing COD_INF with TXT and renders it as a delimited line. Both getters
 * add a message to Erros whenever they are read while null or whitespace.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0450Default
        : Registro, IRegistro0450
    {
        //attributes
        private string _codInf;
        private string _txt;

        //properties
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "0450"; }
        }

        public virtual string COD_INF
        {
            get
            {
                // The check runs on read, so each Layout call on a blank record adds both messages
                // again.
                if (string.IsNullOrWhiteSpace(_codInf))
                    Erros.Add("Campo Código da informação complementar não foi informado.");

                return _codInf;
            }
            set { _codInf = value; }
        }

        public virtual string TXT
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_txt))
                    Erros.Add("Campo Descrição da informação complementar não foi informado.");

                return _txt;
            }
            set { _txt = value; }
        }

        //methods
        public override string Layout()
        {
            // COD_INF is formatted with size 6 and TXT with size 255. The line is returned as
            // built, without the Trim that the other Layout methods here apply.
            return
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_INF, 6) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(TXT, 255) +
                Functions.Formatos.Delimitador;
        }

    }
}
