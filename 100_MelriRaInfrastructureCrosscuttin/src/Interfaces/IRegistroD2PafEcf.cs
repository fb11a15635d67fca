/*
 * DAV header contract joining IRegistroPafEcf and IRegistroD2, so NumeroDoDav comes from
 * IRegistroD2 rather than being declared here. It adds the ECF identity, COO, date, movement type,
 * total, the linked fiscal document and the buyer.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroD2PafEcf : IRegistroPafEcf, IRegistroD2
    {
        string CNPJ { get; set; }
        string NumeroDeFabricacao { get; set; }
        string MfAdicional { get; set; }
        string TipoDeEcf { get; set; }
        string MarcaDoEcf { get; set; }
        string ModeloDoEcf { get; set; }
        int COO { get; set; }
        DateTime DataDoDav { get; set; }
        TipoMovimentacao Tipo { get; set; }
        decimal ValorTotalDoDav { get; set; }
        int COODocumentoFiscalVinculado { get; set; }
        int NumeroSequencialDoEcfEmissorDoDocumentoFiscalVinculado { get; set; }
        string NomeDoAdquirente { get; set; }
        string CPFCNPJDoAdquirente { get; set; }
    }
}
