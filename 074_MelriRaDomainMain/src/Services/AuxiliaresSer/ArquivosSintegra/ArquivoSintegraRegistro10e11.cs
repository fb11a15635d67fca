/*
 * Fills the SINTEGRA header records 10 and 11 of a SintegraDefault from an issuing company's
 * registration data. Record 10 gets identity, state registration and city fields. Record 11 is
 * then created under record 10 and filled with the main national address, contact name and phone.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    #region Sing

    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
    using System.Runtime.CompilerServices;

    #endregion

    public static class ArquivoSintegraRegistro10e11
    {
        #region Methods

        /// <summary>
        /// Gerar os registros 10 e 11
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarRegistro10e11(this SintegraDefault sintegra, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Emitente empresa)
        {
            sintegra.Registro10.Cgcmf = empresa.CpfCnpj;
            sintegra.Registro10.InscricaoEstadual = empresa.Carteira.Ie.Numero;
            sintegra.Registro10.NomeDoContribuinte = empresa.Nome;
            sintegra.Registro10.Municipio = empresa.Carteira.EnderecoPrincipalNacional.Municipio.Nome;
            sintegra.Registro10.UnidadeDaFederacao = empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla;
            // Fax is optional: with no fax phone the field stays null, otherwise the number is
            // stored after ApenasNumeros.
            sintegra.Registro10.Fax = empresa.Carteira.TelefoneFax == null ? null : empresa.Carteira.TelefoneFax.Numero.ApenasNumeros();

            // Record 11 must be created first, because the following lines write into
            // Registro10.Registro11.
            sintegra.Registro10.CriarRegistro11();
            sintegra.Registro10.Registro11.Logradouro = empresa.Carteira.EnderecoPrincipalNacional.Logradouro;
            sintegra.Registro10.Registro11.Numero = empresa.Carteira.EnderecoPrincipalNacional.Numero;
            sintegra.Registro10.Registro11.Complemento = empresa.Carteira.EnderecoPrincipalNacional.Complemento;
            sintegra.Registro10.Registro11.Bairro = empresa.Carteira.EnderecoPrincipalNacional.Bairro;
            sintegra.Registro10.Registro11.Cep = empresa.Carteira.EnderecoPrincipalNacional.Cep;
            sintegra.Registro10.Registro11.NomeDoContato = empresa.NomeDoResponsavel;
            // Unlike the fax, the main phone has no null check, so the company must have one.
            sintegra.Registro10.Registro11.Telefone = empresa.Carteira.TelefonePrincipal.Numero.ApenasNumeros();
        }

        #endregion
    }
}
