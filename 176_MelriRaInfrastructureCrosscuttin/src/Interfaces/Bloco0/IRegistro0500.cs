/*
 * Read-only contract for the 0500 record, with no setters. Values come from the implementation's
 * constructor, as Registro0500Default shows.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0500 : IRegistro
    {
        DateTime DT_ALT { get; }
        string COD_NAT_CC { get; }
        string IND_CTA { get; }
        int NIVEL { get; }
        string COD_CTA { get; }
        string NOME_CTA { get; }
        string COD_CTA_REF { get; }
        string CNPJ_EST { get; }
    }
}
