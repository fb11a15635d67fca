using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoBanrisul: the bank's code as given; the bank's instruction table is not in the source, so the description names the code.
    /// </summary>
    public class InstrucaoBanrisul : AbstractInstrucao
    {
        public InstrucaoBanrisul()
        {
            Banco = new BancoBanrisul();
        }

        public InstrucaoBanrisul(int codigo, decimal valor, DateTime? data, int nrDias = 0, decimal percentualMulta = 0m)
        {
            Banco = new BancoBanrisul();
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
