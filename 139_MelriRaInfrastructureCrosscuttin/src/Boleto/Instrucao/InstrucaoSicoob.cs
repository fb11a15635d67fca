using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoSicoob: the bank's code as given; its description comes from EnumInstrucoesSicoob, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoSicoob : AbstractInstrucao
    {
        public InstrucaoSicoob()
        {
            Banco = new BancoSicoob();
        }

        public InstrucaoSicoob(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoSicoob();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesSicoob), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesSicoob)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
