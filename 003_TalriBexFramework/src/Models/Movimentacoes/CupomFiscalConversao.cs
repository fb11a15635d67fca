using System;
using TalriBex.Framework.Models.Movimentacoes.Base;

namespace TalriBex.Framework.Models.Movimentacoes
{
    /// <summary>
    /// A fiscal coupon: the ECF that printed it, the coupon's COO and the linked non-fiscal
    /// document counter, with the payments of a consumer document.
    /// </summary>
    public class CupomFiscalConversao : DocumentoFiscalConsumidorConversao
    {
        public void SetarCupomFiscal(DateTime dataMovimento, string numeroFabricacao, string mfAdicional, string modeloEcf,
            int numeroSequencialEcf, int coo, int gnfCcd)
        {
            DataMovimento = dataMovimento;
            NumeroFabricacao = numeroFabricacao;
            MfAdicional = mfAdicional;
            ModeloEcf = modeloEcf;
            NumeroSequencialEcf = numeroSequencialEcf;
            Coo = coo;
            GnfCcd = gnfCcd;
        }

        public DateTime DataMovimento { get; private set; }
        public string NumeroFabricacao { get; private set; }
        public string MfAdicional { get; private set; }
        public string ModeloEcf { get; private set; }
        public int NumeroSequencialEcf { get; private set; }
        public int Coo { get; private set; }
        public int GnfCcd { get; private set; }
    }
}
