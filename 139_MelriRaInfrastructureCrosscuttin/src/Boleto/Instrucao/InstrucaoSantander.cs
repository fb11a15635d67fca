using System;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// An instruction of BancoSantander: the bank's code as given; its description comes from EnumInstrucoesSantander, filled with the amount, date and days.
    /// </summary>
    public class InstrucaoSantander : AbstractInstrucao
    {
        public InstrucaoSantander()
        {
            Banco = new BancoSantander();
        }

        public InstrucaoSantander(int codigo, decimal valor, DateTime? data, int nrDias = 0)
        {
            Banco = new BancoSantander();
            Codigo = codigo;
            QuantidadeDias = nrDias;
            Descricao = System.Enum.IsDefined(typeof(EnumInstrucoesSantander), codigo)
                ? InstrucaoTexto.Preencher(Utils.RetornarDescricao((EnumInstrucoesSantander)codigo), valor, data, nrDias)
                : "Instrução " + codigo;
        }

        public override bool IsInstrucaoProtesto => InstrucaoTexto.EhProtesto(Descricao);

        public override void Valida()
        {
        }
    }
}
