/*
 * Models a 0400 record with COD_NAT and DESCR_NAT and renders it as a delimited line. Both getters
 * validate on read: a null or whitespace value adds a message to Erros and is still returned. As a
 * result, one Layout call on an empty record adds two messages, and each later call adds them
 * again.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0400Default
        : Registro, IRegistro0400
    {
        //attributes
        private string _codNat;
        private string _descrNat;

        //properties
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "0400"; }
        }

        public virtual string COD_NAT
        {
            get
            {
                // The check sits in a virtual getter, so an override that does not call the base
                // getter skips it.
                if (string.IsNullOrWhiteSpace(_codNat))
                    Erros.Add("Campo Código da natureza não foi informado.");

                return _codNat;
            }
            set { _codNat = value; }
        }

        public virtual string DESCR_NAT
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_descrNat))
                    Erros.Add("Campo Descrição da natureza não foi informado.");

                return _descrNat;
            }
            set { _descrNat = value; }
        }

        //methods
        public override string Layout()
        {
            // REG, COD_NAT with size 10 and DESCR_NAT with no size argument are joined. The
            // delimiter is then appended and the whole line trimmed.
            return
                (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_NAT, 10) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(DESCR_NAT)
                 + Functions.Formatos.Delimitador).Trim();
        }

    }
}
