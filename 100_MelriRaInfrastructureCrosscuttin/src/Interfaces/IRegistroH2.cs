/*
 * Contract for a change-amount entry tied to an ECF by COO and CCF, with capitalization title and
 * donation recipient data. It extends IRegistro directly, so unlike IRegistroPafEcf-based
 * contracts such as IRegistroE3 it does not require ObterRegistroPafNfce.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroH2 : IRegistro
    {
        string CNPJCredenciadora { get; set; }
        string NumeroFabricacaoEcf { get; set; }
        string MfAdicional { get; set; }
        string TipoDeEcf { get; set; }
        string MarcaDoEcf { get; set; }
        string ModeloDoEcf { get; set; }
        int COO { get; set; }
        int CCF { get; set; }
        decimal ValorTroco { get; set; }
        DateTime DataDoTroco { get; set; }
        string CPFDoAdquirenteDoTitulo { get; set; }
        string NumeroDoTituloDeCapitalizacaoAdquirido { get; set; }
        string CnpjDaEntidadeRecebedoraDaDoacao { get; set; }
    }
}
