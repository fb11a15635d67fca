/*
 * Models the 0206 record, whose only field is COD_COMB, and renders it as a delimited line.
 * Registro0200Default creates it through CriarRegistro0206 and counts it only when present.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0206Default
        : Registro, IRegistro0206
    {
        //attributes
        private string _codComb;

        //properties
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // Reports Obrigatorio, unlike the 0200 and 0205 records, which report Opcional.
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "0206"; }
        }

        public virtual string COD_COMB
        {
            get
            {
                // Each read while blank appends a message to Erros, including the read Layout
                // makes, and returns the value unchanged.
                if (string.IsNullOrWhiteSpace(_codComb))
                    Erros.Add("Campo Código do combustível não foi informado.");

                return _codComb;
            }
            set { _codComb = value; }
        }

        //methods
        public override string Layout()
        {
            return
                (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_COMB)
                 + Functions.Formatos.Delimitador).Trim();
        }

    }
}
