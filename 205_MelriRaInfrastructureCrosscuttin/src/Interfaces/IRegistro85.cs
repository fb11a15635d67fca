/*
 * Declares one export entry that joins the export declaration, the export registration and the
 * shipping bill, each with its own DateTime. TipoDeExportacao and TipoConhecimentoEmbarque are
 * enums, Pais is an int code and the export invoice number is a long.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro85 : IRegistro
    {
        string DeclaracaoDeExportacao { get; set; }
        DateTime DataDaDeclaracao { get; set; }
        TipoDeExportacao NaturezaDaExportacao { get; set; }
        string RegistroDeExportacao { get; set; }
        DateTime DataDoRegistro { get; set; }
        string ConhecimentoDeEmbarque { get; set; }
        DateTime DataDoConhecimento { get; set; }
        TipoConhecimentoEmbarque TipoDeConhecimento { get; set; }
        int Pais { get; set; }
        DateTime DataDaAverbacaoDaDeclaracaDeExportacao { get; set; }
        long NotaFiscalDeExportacao { get; set; }
        DateTime DataDaEmissao { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        /// <summary>
        /// An int relationship code; IRegistro86 carries an int Relacionamento together with the
        /// same RegistroDeExportacao and DataDoRegistro pair.
        /// </summary>
        int CodigoRelacionamento { get; set; }
        string ComprovanteDeExportacao { get; set; }
    }
}
