using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoCresol: the bank's code as given; its description comes from EnumInstrucoesCresol, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoCresol : AbstractInstrucao
    {
        public InstrucaoCresol()
        {
            Banco = new BancoCresol();
        }

        public InstrucaoCresol(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoCresol();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesCresol), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesCresol)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
