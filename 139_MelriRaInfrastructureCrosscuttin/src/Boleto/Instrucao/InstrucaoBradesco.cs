using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoBradesco: the bank's code as given; the bank's instruction table is not in the source, so the description names the code.
    /// </summary>
    public class InstrucaoBradesco : AbstractInstrucao
    {
        public InstrucaoBradesco()
        {
            Banco = new BancoBradesco();
        }

        public InstrucaoBradesco(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoBradesco();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
