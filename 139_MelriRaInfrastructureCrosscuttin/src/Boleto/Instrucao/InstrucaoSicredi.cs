using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoSicredi: the bank's code as given; its description comes from EnumInstrucoesSicredi, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoSicredi : AbstractInstrucao
    {
        public InstrucaoSicredi()
        {
            Banco = new BancoSicredi();
        }

        public InstrucaoSicredi(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoSicredi();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesSicredi), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesSicredi)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
