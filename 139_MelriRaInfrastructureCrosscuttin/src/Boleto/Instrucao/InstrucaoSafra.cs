using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoSafra: the bank's code as given; its description comes from EnumInstrucoesSafra, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoSafra : AbstractInstrucao
    {
        public InstrucaoSafra()
        {
            Banco = new BancoSafra();
        }

        public InstrucaoSafra(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoSafra();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesSafra), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesSafra)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
