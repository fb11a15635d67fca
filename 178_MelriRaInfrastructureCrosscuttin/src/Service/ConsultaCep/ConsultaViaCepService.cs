/*
 * Looks up a Brazilian postal code through the ViaCEP web service and maps the JSON reply to a
 * CepInfo. ObterCep checks the code with the base class's ValidarCep, builds a UTF-8 WebClient
 * that uses the injected proxy if one is given, downloads the reply and passes it to Converter.
 * Codes that fail validation, and replies flagged with erro, return a CepInvalido instead of
 * throwing.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCep;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service.ConsultaCep
{
    public class ConsultaViaCepService : ConsultaCepService
    {
        readonly IWebProxy _proxy;

        public ConsultaViaCepService(IWebProxy proxy)
        {
            _proxy = proxy;
        }

        public override CepInfo ObterCep(string cep)
        {
            if (!ValidarCep(cep))
                return new CepInvalido();


            using (var web = CriarWebClient())
            {
                try
                {
                    var url = $"http://viacep.com.br/ws/{cep}/json/";
                    
                    // When any command-line argument equals "teste", ignoring case, the URL and
                    // the raw reply are shown in message boxes, which block until they are
                    // dismissed.
                    if (Environment.GetCommandLineArgs().Any(x => x.ToLower().Equals("teste")))
                        MessageBox.Show(url);

                    var jsonConsultaCep = web.DownloadString(url);

                    if (Environment.GetCommandLineArgs().Any(x => x.ToLower().Equals("teste")))
                        MessageBox.Show(jsonConsultaCep);

                    return Converter(jsonConsultaCep);
                }
                catch (Exception e)
                {
                    // Any failure is rewrapped here with the original kept as InnerException,
                    // including network errors and a reply that lacks one of the four fields read
                    // by Converter.
                    throw new Exception("Falha ao consultar Cep", e);
                }
            }
        }

        private WebClient CriarWebClient()
        {
            var web = new WebClient
            {
                Encoding = Encoding.UTF8

            };

            if (_proxy != null)
                web.Proxy = _proxy;

            return web;
        }

        private CepInfo Converter(string consultaCepJson)
        {
            dynamic consultaCep = JsonConvert.DeserializeObject(consultaCepJson);

            // The null check keeps a reply without an erro field from failing the bool cast.
            if (consultaCep.erro != null && (bool)consultaCep.erro)
                return new CepInvalido();

            return new CepInfo(
                consultaCep.cep.ToString(),
                consultaCep.logradouro.ToString(),
                consultaCep.bairro.ToString(),
                consultaCep.ibge.ToString());
        }
    }
}
