/*
 * Resolves postal codes (CEP) to an Endereco by trying the given codes in order, first against a
 * static cache and then against the ViaCEP web service; the first code that yields an address ends
 * the search.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Objects.Pessoas;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services
{
    public class CepService
    {
        /// <summary>
        /// Process-wide cache shared by all callers, created on the first call and only ever
        /// appended to.
        /// </summary>
        private static List<Endereco> _enderecos;

        public static async Task<Endereco> ConsultarCep(string[] ceps)
        {
            if (_enderecos == null)
            {
                _enderecos = new List<Endereco>();
            }

            Endereco endereco = null;

            foreach (var c in ceps.Where(c => c.IsNotNullOrEmpty()))
            {
                try
                {
                    var cepNaoFormatado = c.RetirarCaracterEspecial().RemoverEspacosEmBranco();

                    var p = _enderecos.FirstOrDefault(e => e.Cep.RetirarCaracterEspecial().RemoverEspacosEmBranco() == cepNaoFormatado);
                    if (p.IsNotNull())
                    {
                        return p;
                    }

                    // Codes under eight characters after normalization skip the web call, though
                    // they may still have matched a cached entry above.
                    if (cepNaoFormatado.Length < 8)
                    {
                        continue;
                    }

                    using (var client = new HttpClient { BaseAddress = new Uri("https://viacep.com.br") })
                    {
                        var response = await client.GetAsync($"/ws/{cepNaoFormatado}/json/");
                        var json = await response.Content.ReadAsStringAsync();
                        var dynamic = JsonConvert.DeserializeObject<dynamic>(json);

                        endereco = new Endereco(dynamic);

                        _enderecos.Add(endereco);

                        // Ends the loop on the first fetched address; exceptions are swallowed per
                        // code, so if every code fails or is skipped the method returns null.
                        break;
                    }
                }
                catch { }
            }

            return endereco;
        }
    }
}
