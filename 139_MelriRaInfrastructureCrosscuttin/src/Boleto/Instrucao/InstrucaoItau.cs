using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoItau: the bank's code as given; its description comes from EnumInstrucoesItau, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoItau : AbstractInstrucao
    {
        public InstrucaoItau()
        {
            Banco = new BancoItau();
        }

        public InstrucaoItau(int codigo, DateTime? data, decimal valor, int nrDias = 0)
        {
            Banco = new BancoItau();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesItau), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesItau)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
