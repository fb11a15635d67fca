/*
 * Turns a receivable record into a boleto creation request for the ApiDePagar client held in
 * rkJwTiQRpD, which GetApi hands to callers. GetCreateBoleto picks an address, builds the payer,
 * then wraps it in the request.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using System;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiDePagarService : IDisposable
    {
        #region MÉTODOS QUIE RETORNAM AÇÕES
        /// <summary>
        /// Returns the stored client field itself, so every call shares one instance.
        /// </summary>
        public ApiDePagar GetApi()
        {
            return rkJwTiQRpD;
        }

        #region MÉTODOS PARA RECEBIMENTO BOLETO
        private CreateBoleto GetCreateBoleto(RecebimentoDto _recebimento, string _token)
        {
            // The billing address is used only when IsExactlyObject accepts it as an EnderecoDto;
            // otherwise the main address supplies every payer address field, so its Municipio must
            // be non-null.
            var usarEnderecoCobranca = HelperObject.IsExactlyObject<EnderecoDto>(_recebimento.Pessoa.EnderecoCobranca);
            var endereco = usarEnderecoCobranca ? _recebimento.Pessoa.EnderecoCobranca : _recebimento.Pessoa.EnderecoPrincipal;

            // Person type is "1" when Fisica is a FisicaDtoNull, "2" otherwise.
            var pagador = new PagadorBuilder()
                                .ComCnpjCpf(_recebimento.Pessoa.CpfCnpj)
                                .ComPessoa(_recebimento.Pessoa.Fisica.Is<FisicaDtoNull>() ? "1" : "2")
                                .ComNome(_recebimento.Pessoa.Nome)
                                .ComLogradouro(endereco.Logradouro)
                                .ComNumero(endereco.Numero)
                                .ComBairro(endereco.Bairro)
                                .ComComplemento(endereco.Complemento)
                                .ComCidade(endereco.Municipio.Nome);

            // The CNPJ comes from _token after RemoverPontoBarraHifen; type, system, empty origin
            // and the false test flag are fixed for every request.
            return CreateBoleto.Criar()
                .ComTipo("BOLETO")
                .ComSistema("DESKTOP")
                .ComCnpj(_token.RemoverPontoBarraHifen())
                .ComValor(_recebimento.Valor)
                .ComConta(_recebimento.ContaBoleto.Agencia.Boleto.IdContaDePagar)
                .ComDataVencimento(_recebimento.DataVencimento.ParaDataString())
                .ComReferencia(_recebimento.Documento)
                .ComParcela(_recebimento.Ordem)
                .ComOrigem("")
                .ComTeste(false)
                .ComPagador(pagador);
        }
        #endregion
        #endregion
        #region IDispose
        #endregion
    }
}
