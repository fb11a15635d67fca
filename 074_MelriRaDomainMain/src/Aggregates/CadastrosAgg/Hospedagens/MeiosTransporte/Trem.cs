/*
 * Defines the train transport type, with fixed code 7 and its plain and FNRH-formatted
 * descriptions.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.MeiosTransporte
{
    public class Trem : MeioTransporte
    {
        public override int Codigo => 7;
        public override string Descricao => "Trem";
        public override string DescricaoFNRH => "TREM";
        public Trem() { }
    }
}
