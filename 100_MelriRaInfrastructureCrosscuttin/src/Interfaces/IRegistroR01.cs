/*
 * ECF and software identification contract. It covers ECF type, brand and model, the basic
 * software, user and developer details, the PAF-ECF name, version and MD5 code, and a reporting
 * period.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroR01 : IRegistroPafEcf
    {
        string TipoDeEcf { get; set; }
        string MarcaDoEcf { get; set; }
        string VersaoDoSoftwareBasico { get; set; }
        DateTime DataHoraDeInstalacaoDoSoftwareBasico { get; set; }
        int NumeroSequencialDoEcf { get; set; }
        string CNPJDoUsuario { get; set; }
        string InscricaoEstadualDoUsuario { get; set; }
        string CNPJDaDesenvolvedora { get; set; }
        string InscricaoEstadualDaDesenvolvedora { get; set; }
        string InscricaoMunicipalDaDesenvolvedora { get; set; }
        string DenominacaoDaEmpresaDesenvolvedora { get; set; }
        string NomeDoPafEcf { get; set; }
        string VersaoDoPafEcf { get; set; }
        string CodigoMd5DoPafEcf { get; set; }
        /// <summary>
        /// DataInicial and DataFinal have no setters here. ComDataInicial and ComDataFinal are this
        /// interface's way to set them, and they return IRegistroR01 so calls can be chained.
        /// </summary>
        DateTime DataInicial { get; }
        DateTime DataFinal { get; }
        string VersaoDaErPafEcf { get; set; }
        string MfAdicional { get; set; }
        string ModeloDoEcf { get; set; }
        string NumeroDeFabricacao { get; set; }

        IRegistroR01 ComDataInicial(DateTime dataInicial);
        IRegistroR01 ComDataFinal(DateTime dataFinal);
    }
}
