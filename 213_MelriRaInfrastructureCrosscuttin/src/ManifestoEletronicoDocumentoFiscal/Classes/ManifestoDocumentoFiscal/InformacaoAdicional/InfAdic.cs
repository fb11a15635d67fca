/*
 * Carries the two free-text additional-information fields, infAdFisco and infCpl, set through a
 * Criar-then-Com fluent chain that returns copies from Build.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.InformacaoAdicional
{
    public class InfAdic
    {
        
        private InfAdic(string infadfisco, string infcpl)
        {
            InfAdFisco = infadfisco;
            InfCpl = infcpl;
        }

        protected InfAdic Build()
            => new InfAdic(InfAdFisco, InfCpl);

        [XmlElement(ElementName = "infAdFisco")] public string InfAdFisco { get; set; }

        [XmlElement(ElementName = "infCpl")] public string InfCpl { get; set; }

        private InfAdic()
        {
        }
        public static InfAdic Criar()
            => new InfAdic();

        public InfAdic ComInfAdFisco(string infadfisco)
        {
            // The text goes through LimparEspacos, RemoverCaracteresEspeciaisParaNfe and
            // RemoverAcentos(false) first, then Trim. This order cuts any edge whitespace those
            // steps expose before IsEmptyUseNull runs last.
            InfAdFisco = infadfisco
                .LimparEspacos()
                .RemoverCaracteresEspeciaisParaNfe()
                .RemoverAcentos(false)
                .Trim()
                .IsEmptyUseNull();
            return Build();
        }

        public InfAdic ComInfCpl(string infcpl)
        {
            // Same cleaning pipeline and order as infAdFisco.
            InfCpl = infcpl
                .LimparEspacos()
                .RemoverCaracteresEspeciaisParaNfe()
                .RemoverAcentos(false)
                .Trim()
                .IsEmptyUseNull();
            return Build();
        }

    }
}
