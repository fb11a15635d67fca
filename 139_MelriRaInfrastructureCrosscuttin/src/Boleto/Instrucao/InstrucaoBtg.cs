using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoBtg: the bank's code as given; its description comes from EnumInstrucoesBtg, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoBtg : AbstractInstrucao
    {
        public InstrucaoBtg()
        {
            Banco = new BancoBtg();
        }

        public InstrucaoBtg(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoBtg();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesBtg), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesBtg)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
