using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoBanese: the bank's code as given; the bank's instruction table is not in the source, so the description names the code.
    /// </summary>
    public class InstrucaoBanese : AbstractInstrucao
    {
        public InstrucaoBanese()
        {
            Banco = new BancoBanese();
        }

        public InstrucaoBanese(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoBanese();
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
