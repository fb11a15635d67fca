/*
 * Type 52 record carrying eight values, among them a total and emission and payment dates, each
 * settable only from within this class or a subclass. ObterLinha returns the empty string, so none
 * of these values reaches the output line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro52 : IRegistro
    {
        public string Tipo => "52";
        public string CodigoModelo { get; protected set; }
        public string UfBeneficiaria { get; protected set; }
        public string NumeroDocumentoArrecadacao { get; protected set; }
        public string CodigoCompletoAutenticacaoBancaria { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public DateTime DataEmissao { get; protected set; }
        public DateTime DataPagamento { get; protected set; }
        public string NumeroDocumentoArrecadacaoEx { get; protected set; }
        public string ObterLinha() => string.Empty;
    }
}
