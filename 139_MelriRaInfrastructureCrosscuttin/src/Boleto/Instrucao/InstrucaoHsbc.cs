using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoHsbc: the bank's code as given; its description comes from EnumInstrucoesHsbc, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoHsbc : AbstractInstrucao
    {
        public InstrucaoHsbc()
        {
            Banco = new BancoHsbc();
        }

        public InstrucaoHsbc(Boleto boleto, int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoHsbc();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesHsbc), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesHsbc)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
