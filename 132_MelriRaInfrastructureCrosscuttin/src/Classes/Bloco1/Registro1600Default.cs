/*
 * Represents the 1600 record, whose Ocorrencia is Opcional. It carries a participant code and
 * credit and debit card totals, which Layout writes in that order. As in the other records, checks
 * run inside the getters and append messages to Erros instead of throwing. So formatting the line
 * through Layout is also what validates it.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1600Default : Registro, IRegistro1600
    {
        private string _codPart;
        private decimal _totCredito;
        private decimal _totDebito;

        #region Implementação IRegistro

        public override string REG { get { return "1600"; } }
        public override TipoDeOcorrencia Ocorrencia { get { return TipoDeOcorrencia.Opcional; } }

        #endregion

        #region Campos do Registro

        public virtual string COD_PART
        {
            get
            {
                // A blank participant code adds a message but is still returned and formatted.
                if (string.IsNullOrWhiteSpace(_codPart))
                {
                    Erros.Add("Campo Código do participante não foi informado.");
                }
                return _codPart;
            }
            set { _codPart = value; }
        }

        public virtual decimal TOT_CREDITO
        {
            get
            {
                // Zero is accepted and only negative totals are reported: -0.01 adds the message
                // while 0 does not. TOT_DEBITO applies the same rule.
                if (_totCredito < 0)
                {
                    Erros.Add("Campo Valor total das operações realizadas no período referente a Cartão de Crédito inválido.");
                }
                return _totCredito;
            }
            set { _totCredito = value; }
        }

        public virtual decimal TOT_DEBITO
        {
            get
            {
                if (_totDebito < 0)
                {
                    Erros.Add("Campo Valor total das operações realizadas no período referente a Cartão de Débito inválido.");
                }
                return _totDebito;
            }
            set { _totDebito = value; }
        }

        #endregion

        #region Implementações para o objeto


        public override string Layout()
        {
            // The two totals go through the numeric formatter without a size argument, while
            // COD_PART is given 60.
            return (string.Empty +
                REG.FormatarAlfanumericoSpedFiscal(4) +
                COD_PART.FormatarAlfanumericoSpedFiscal(60) +
                TOT_CREDITO.FormatarNumericoSpedFiscal() +
                TOT_DEBITO.FormatarNumericoSpedFiscal() +
                 Types.Formatos.Delimitador).Trim();
        }
        #endregion
    }
}
