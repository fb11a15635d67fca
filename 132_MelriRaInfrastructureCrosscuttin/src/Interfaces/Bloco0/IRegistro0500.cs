/*
 * Contract for 0500 accounts, implemented by Registro0500Default. COD_CTA is the lookup key used
 * by ObterRegistro0500, and DT_ALT and NIVEL are value types.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0500 : IRegistro
    {
        DateTime DT_ALT { get; set; }

        string COD_NAT_CC { get; set; }

        string IND_CTA { get; set; }

        int NIVEL { get; set; }

        string COD_CTA { get; set; }

        string NOME_CTA { get; set; }
    }
}
