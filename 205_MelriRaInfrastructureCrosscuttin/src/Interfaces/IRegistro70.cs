/*
 * Declares a transport document entry with the other party's identification, date, model, series,
 * subseries, int number, CFOP and decimal amounts. CiffobOutros is an enum for freight modality.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro70 : IRegistro
    {
        string Cnpj { get; set; }
        string InscricaoEstadual { get; set; }
        DateTime DataDeEmissaoUtilizacao { get; set; }
        string UnidadeDaFederacao { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        string Subserie { get; set; }
        int Numero { get; set; }
        int Cfop { get; set; }
        decimal ValorTotalDoDocumentoFiscal { get; set; }
        decimal BaseDeCalculoDoIcms { get; set; }
        decimal ValorDoIcms { get; set; }
        decimal IsentaOuNaoTributada { get; set; }
        decimal Outras { get; set; }
        ModalidadeDoFrete CiffobOutros { get; set; }
        /// <summary>
        /// This type is written with an Enum qualifier, unlike the unqualified enum types used
        /// elsewhere in this document.
        /// </summary>
        Enum.SituacaoCtrc Situacao { get; set; }
    }
}
