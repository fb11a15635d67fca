/*
 * Carries a service order's details: the object code, reported defect and diagnosis, where the
 * service happens, when the item was received, the expected completion time and the warranty end
 * date. Every value comes in through the constructor and cannot be changed from outside the class
 * afterwards.
 */
using System;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
	public class InformacaoOrdemServico
	{
		public InformacaoOrdemServico(
			int codigoObjeto,
			string diagnostico, 
			string defeito, 
			DateTime dataFinalGarantia, 
			LocalAtendimento localAtendimento, 
			DateTime dataHoraRecebimento, 
			DateTime dataHoraPrevisao)
        {
            CodigoObjeto = codigoObjeto;
            Diagnostico = diagnostico;
            Defeito = defeito;
            DataFinalGarantia = dataFinalGarantia;
            LocalAtendimento = localAtendimento;
            DataHoraRecebimento= dataHoraRecebimento;
            DataHoraPrevisao = dataHoraPrevisao;
        }

        public int CodigoObjeto { get; private set; }
        public DateTime DataHoraRecebimento { get; private set; }
        public DateTime DataHoraPrevisao { get; private set; }
        public LocalAtendimento LocalAtendimento { get; private set; }
        public DateTime DataFinalGarantia { get; private set; }
        public string Defeito { get; private set; }
        public string Diagnostico { get; private set; }
	}
}
