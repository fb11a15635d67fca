/*
 * Builds a driving route from addresses. Each AdicionarEndereco call geocodes one address through
 * GoogleMapsService into a "lat,lng" string and appends it to an in-memory list. CalcularRota can
 * reorder the middle entries using the Directions API's optimized waypoint order, keeping the
 * first and last fixed. GerarRota turns the list into a Maps directions link. At least one address
 * must be added before either method is called, and LimparEnderecos empties the list for reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Newtonsoft.Json;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    public class GeradorDeRotasService
    {
        GoogleMapsService _mapsService;
        IList<string> _listaDeEnderecos;
        public GeradorDeRotasService()
        {
            _mapsService = new GoogleMapsService();
            _listaDeEnderecos = new List<string>();
        }

        public void AdicionarEndereco(EnderecoDto endereco, string apiKey)
        {
            // Null-object addresses are ignored and add nothing to the list.
            if (endereco.Is<EnderecoDtoNull>())
                return;
            var latitudeLongitudePorEndereco = _mapsService.RetornarLatitudeELongitudePorEndereco(endereco, apiKey);
            // An empty coordinate string is never stored; the call throws instead.
            if (string.IsNullOrEmpty(latitudeLongitudePorEndereco))
                throw new ArgumentNullException(string.Format("{0}", latitudeLongitudePorEndereco));
            _listaDeEnderecos.Add(latitudeLongitudePorEndereco);
        }

        /// <summary>
        /// Works like the DTO overload but takes loose fields, and has no null-object check.
        /// </summary>
        public void AdicionarEndereco(string numero, string logradouro, string bairro, string municipio, string uf, string apiKey)
        {
            var latitudeLongitudePorEndereco = _mapsService.RetornarLatitudeELongitudePorEndereco(numero, logradouro, bairro, municipio, uf, apiKey);

            if (string.IsNullOrEmpty(latitudeLongitudePorEndereco))
                throw new ArgumentNullException(string.Format("{0}", latitudeLongitudePorEndereco));
            _listaDeEnderecos.Add(latitudeLongitudePorEndereco);
        }

        public string GerarRota()
        {
            var linkPadraoMaps = _mapsService.LinkPadraoMaps();

            if (!_listaDeEnderecos.Any())
                throw new ArgumentNullException(string.Format("{0}", _listaDeEnderecos));

            // Appends each coordinate followed by "/" to the base link, then "@", the first
            // coordinate and a fixed suffix; for example, [A, B] gives base + "A/B/@A" + suffix.
            return (string)_listaDeEnderecos?.Aggregate(linkPadraoMaps, (current, endereco) => current + string.Format("{0}/", endereco)) + "@" + _listaDeEnderecos.FirstOrDefault() + ",15z/data=!4m2!4m1!3e0";
        }

        public void CalcularRota(string apiKey)
        {
            try
            {
                // Because this is inside the try, an empty list makes the method return with
                // nothing changed instead of throwing to the caller.
                if (!_listaDeEnderecos.Any())
                    throw new ArgumentNullException(string.Format("{0}", _listaDeEnderecos));

                var origem = string.Format("origin={0}", _listaDeEnderecos.FirstOrDefault());
                var destino = string.Format("&destination={0}", _listaDeEnderecos.LastOrDefault());

                var listaParadas = new List<string>();
                // Only entries strictly between the first and the last become waypoints: with 4
                // entries, indices 1 and 2; with 1 or 2 entries, none.
                for (var indiceGeral = 1; indiceGeral < _listaDeEnderecos.Count - 1; indiceGeral++)
                    listaParadas.Add(_listaDeEnderecos[indiceGeral]);
                var paradas = string.Join("|", listaParadas);
                var apiKeyUrl = string.Format("|&key={0}", apiKey);

                var link = _mapsService.LinkPadraoCalcularRota() + origem + destino + "&waypoints=optimize:true|" + paradas + apiKeyUrl;
                var resultado = _mapsService.RetornarCalculoRota(link);
                // waypoint_order holds indices into listaParadas; with entries [A, B, C, D] and
                // order [1, 0], the list becomes A, C, B, D.
                if (resultado.status.Equals("OK") && resultado.routes.FirstOrDefault().waypoint_order.Any())
                {
                    var listaOrdenada = new List<string> { _listaDeEnderecos.FirstOrDefault() };
                    listaOrdenada.AddRange(resultado.routes.FirstOrDefault().waypoint_order.Select(ordem => listaParadas[ordem]));
                    listaOrdenada.Add(_listaDeEnderecos.LastOrDefault());
                    // The list is replaced only on success, so any failure leaves the insertion
                    // order as it was.
                    _listaDeEnderecos = listaOrdenada;
                }
            }
            catch (Exception)
            {
                //descarta caso não consiga otimizar, pois as paradas podem ser as mesmas da requisição informada
            }
        }

        public void LimparEnderecos()
        {
            _listaDeEnderecos.Clear();
        }

        /// <summary>
        /// Only drops the GoogleMapsService reference; after this, the add and route methods
        /// dereference null.
        /// </summary>
        public void Dispose()
        {
            _mapsService = null;
        }
    }

    /// <summary>
    /// Wraps HTTP calls to the Google geocoding and directions endpoints, each made through a new
    /// WebClient.
    /// </summary>
    public class GoogleMapsService
    {
        public string RetornarLatitudeELongitudePorEndereco(EnderecoDto endereco, string apiKey)
        {
            // Spaces become "+" and parts are joined as number+street,+district,+city,+UF; for
            // example, "12+Rua+das+Flores,+Centro,+Campinas,+SP".
            var enderecoFormatado = string.Format("{0}+{1},+{2},+{3},+{4}", endereco.Numero, endereco.Logradouro.Replace(' ', '+'),
                                                  endereco.Bairro.Replace(' ', '+'), endereco.Municipio.Nome.Replace(' ', '+'), endereco.Municipio.UF.Sigla);
            return RetornarLatitudeLongitudeDoEndereco(enderecoFormatado, apiKey);
        }

        public string RetornarLatitudeELongitudePorEndereco(string numero, string logradouro, string bairro, string municipio, string uf, string apiKey)
        {
            var enderecoFormatado = string.Format("{0}+{1},+{2},+{3},+{4}", numero, logradouro.Replace(' ', '+'), bairro.Replace(' ', '+'), municipio.Replace(' ', '+'), uf);
            return RetornarLatitudeLongitudeDoEndereco(enderecoFormatado, apiKey);
        }

        string RetornarLatitudeLongitudeDoEndereco(string endereco, string apiKey)
        {
            var linkGoogle = "https://maps.googleapis.com/maps/api/geocode/json?address=" + endereco + "&key=" + apiKey;

            var webClient = CriarWebClient();

            var result = webClient.DownloadString(linkGoogle);

            var googleMapsApiResult = ParseResult(result);
            // An unparsable body yields null here and is not treated as an error; only a non-empty
            // error_message throws, carrying that text.
            if (!string.IsNullOrEmpty(googleMapsApiResult?.error_message))
                throw new Exception(googleMapsApiResult.error_message);

            // Reads 11 characters starting 6 past the first "lat" and the first "lng" in the raw
            // response text, rather than from the parsed object; CopiarTexto's last argument is
            // passed as true.
            var latitude = result.CopiarTexto(result.IndexOf("lat", StringComparison.Ordinal) + 6, 11, true);
            var longitude = result.CopiarTexto(result.IndexOf("lng", StringComparison.Ordinal) + 6, 11, true);
            return latitude + "," + longitude;
        }

        WebClient CriarWebClient()
        {
            var webClient = new WebClient();

            // The WebClient keeps its default proxy when DadosSistema supplies none.
            webClient.Proxy = DadosSistema.ObterProxy() ?? webClient.Proxy;

            return webClient;
        }

        /// <summary>
        /// Returns null on malformed JSON instead of throwing, so
        /// RetornarLatitudeLongitudeDoEndereco goes on to its text reading.
        /// </summary>
        GoogleMapsApiResult ParseResult(string json)
        {
            try
            {
                return ToObjectJson<GoogleMapsApiResult>(json);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Downloads the complete directions URL it is given and deserializes it into Root;
        /// exceptions propagate, and CalcularRota swallows them.
        /// </summary>
        public Root RetornarCalculoRota(string endereco)
        {
            var webClient = CriarWebClient();
            var result = webClient.DownloadString(endereco);
            return ToObjectJson<Root>(result);
        }

        public string LinkPadraoMaps()
        {
            return "https://www.google.com.br/maps/dir/";
        }

        public string LinkPadraoCalcularRota()
        {
            return "https://maps.googleapis.com/maps/api/directions/json?";
        }

        T ToObjectJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// Only error_message is read by the geocoding check, and results stays untyped.
    /// </summary>
    public class GoogleMapsApiResult
    {
        public string error_message { get; set; }
        public List<object> results { get; set; }
        public string status { get; set; }
    }

    /// <summary>
    /// Shapes for the directions JSON; property names match the JSON keys, so Json.NET maps them by
    /// name.
    /// </summary>
    public class Bounds
    {
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    public class Distance
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class Duration
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class EndLocation
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Northeast
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class OverviewPolyline
    {
        public string points { get; set; }
    }

    public class Polyline
    {
        public string points { get; set; }
    }

    public class Southwest
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class StartLocation
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
