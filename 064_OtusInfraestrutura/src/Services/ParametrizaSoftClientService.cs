/*
 * Builds an authenticated ParametrizaSoft API client from the logged-in company's registration
 * data and the stored license and token settings. CriarApi fetches the company over the WCF
 * channel and checks the license with ValidarConfiguracaoParametriza. It then authenticates and
 * saves the returned token when none was stored before.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft.Classes;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    public class ParametrizaSoftClientService : IParametrizaSoftClientService
    {
        private readonly IWService _service;

        public ParametrizaSoftClientService(IWService service)
        {
            _service = service;
        }

        public async Task<ApiParametrizaSoftService> CriarApi()
        {
            // This lookup runs before the license check, so a missing license still costs one
            // remote call before the exception.
            var petshop = _service.Canal<IPessoaModuleService, MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

            ValidarConfiguracaoParametriza();

            // The fields are read without null checks, so the company needs a legal-entity record
            // with a tax regime, a main phone, an e-mail, and an address with a municipality and
            // state.
            var auth = ParametrizaSoftAutenticacao.Criar()
                .ComLicenca(DadosSistema.ConfiguracaoDto.Geral.LicencaParametrizaSoft.Valor)
                .ComNomeFantasia(petshop.Juridica.NomeFantasia)
                .ComRazaoSocial(petshop.Nome)
                .ComCnpj(petshop.CpfCnpj)
                .ComTelefone(petshop.TelefonePrincipal.Numero)
                .ComEmail(petshop.EmailPrincipal.Endereco)
                .ComEndereco(petshop.EnderecoPrincipal.Logradouro)
                .ComNumero(petshop.EnderecoPrincipal.Numero)
                .ComComplemento(petshop.EnderecoPrincipal.Complemento)
                .ComBairro(petshop.EnderecoPrincipal.Bairro)
                .ComCidade(petshop.EnderecoPrincipal.Municipio.Nome)
                .ComCep(petshop.EnderecoPrincipal.Cep)
                .ComUf(petshop.EnderecoPrincipal.Municipio.UF.Sigla)
                .ComRegime(petshop.Juridica.Emitente.RegimeTributario.Codigo.ToString())
                .ComSegmento("Comercio");

            string tokenDaBase = DadosSistema.ConfiguracaoDto.Geral.TokenParametrizaSoft.Valor;
            ApiParametrizaSoftService api = new ApiParametrizaSoftService(auth, tokenDaBase, DadosSistema.ObterProxy());
            var token = await api.AutenticarAsync();

            // A token is saved only when none was stored; an existing stored token is kept even if
            // authentication returned a different one.
            if (string.IsNullOrEmpty(tokenDaBase))
                _service.Canal<IParametrizaSoftModuleService>(service => service.SalvarToken(token));

            return api;
        }

        public void ValidarConfiguracaoParametriza()
        {
            // Throws a plain Exception when the license is null or empty; no other setting is
            // checked.
            if (string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.LicencaParametrizaSoft.Valor))
                throw new Exception("Verifique as configurações para integração com ADV Integra/Parametriza Soft!");
        }
    }
}
