using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoCaixa: the bank's code as given; its description comes from EnumInstrucoesCaixa, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoCaixa : AbstractInstrucao
    {
        public InstrucaoCaixa()
        {
            Banco = new BancoCaixa();
        }

        public InstrucaoCaixa(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoCaixa();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesCaixa), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesCaixa)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
