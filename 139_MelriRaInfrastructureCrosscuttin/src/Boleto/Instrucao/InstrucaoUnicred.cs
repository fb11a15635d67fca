using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoUnicred: the bank's code as given; its description comes from EnumInstrucoesUnicred, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoUnicred : AbstractInstrucao
    {
        public InstrucaoUnicred()
        {
            Banco = new BancoUnicred();
        }

        public InstrucaoUnicred(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoUnicred();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesUnicred), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesUnicred)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
