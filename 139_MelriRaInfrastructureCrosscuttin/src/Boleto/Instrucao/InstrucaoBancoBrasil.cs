using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoBrasil: the bank's code as given; the bank's instruction table is not in the source, so the description names the code.
    /// </summary>
    public class InstrucaoBancoBrasil : AbstractInstrucao
    {
        public InstrucaoBancoBrasil()
        {
            Banco = new BancoBrasil();
        }

        public InstrucaoBancoBrasil(int codigo, decimal valor, DateTime? data, Enum.TipoArquivo tipoArquivo, int nrDias = 0)
        {
            Banco = new BancoBrasil();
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
