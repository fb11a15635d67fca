/*
 * Looks up a postal code (CEP) through the Canducci.Zip library and returns CepInvalido when the
 * input is malformed or when the lookup result is flagged as an error.
 */
using Canducci.Zip;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;
using System;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.ConsultaCep
{
    public class CanducciZipCodeService : ConsultaCepService
    {
        public override CepInfo ObterCep(string cep)
        {
            if (!ValidarCep(cep))
                return new CepInvalido();

            using (var data = new ZipCodeLoad())
            {
                try
                {
                    ZipCode.TryParse(cep, out ZipCode zipCode);
                    var info = data.Find(zipCode);
                    return info.Erro ? new CepInvalido() : new CepInfo(info.Zip, info.Address, info.District, info.Ibge.ToString());
                }
                catch (Exception)
                {
                    // Any exception from the lookup or the mapping, including a null result, is
                    // replaced by this generic one, and the original detail is dropped.
                    throw new Exception("Falha ao consultar Cep");
                }

            }
        }
    }
}
