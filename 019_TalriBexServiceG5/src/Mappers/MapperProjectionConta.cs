/*
 * Builds Conta objects from result rows whose first value is a Conta, and attaches each one's
 * ContaAgencia. Nested mappers each pull their own entity type out of the same rows. Their results
 * are indexed by Id, and every ContaAgencia is then assembled with the instructions and the Banco,
 * Carteira and other records its id fields point to. Finally the rows are deduplicated by Conta
 * Id, and each Conta is given the assembled ContaAgencia that matches its ContaAgenciaId.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos;
using TalriBex.ServiceG5.Objects.Bancos;
using TalriBex.ServiceG5.Objects.Contas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionConta : MapperProjection<Conta>
    {
        /// <summary>
        /// The nested mappers are created once in the constructor and reused on every Map call.
        /// </summary>
        private readonly MapperProjectionInstrucao _mapperProjectionInstrucao;
        private readonly MapperProjectionBanco _mapperProjectionBanco;
        private readonly MapperProjectionCarteira _mapperProjectionCarteira;
        private readonly MapperProjectionTipoCobranca _mapperProjectionTipoCobranca;
        private readonly MapperProjectionFormaCadastramento _mapperProjectionFormaCadastramento;
        private readonly MapperProjectionTipoEmissao _mapperProjectionTipoEmissao;
        private readonly MapperProjectionEspecieTitulo _mapperProjectionEspecieTitulo;
        private readonly MapperProjectionTipoDistribuicao _mapperProjectionTipoDistribuicao;
        private readonly MapperProjectionContaAgencia _mapperProjectionContaAgencia;

        public MapperProjectionConta()
        {
            _mapperProjectionInstrucao = new MapperProjectionInstrucao();
            _mapperProjectionBanco = new MapperProjectionBanco();
            _mapperProjectionCarteira = new MapperProjectionCarteira();
            _mapperProjectionTipoCobranca = new MapperProjectionTipoCobranca();
            _mapperProjectionFormaCadastramento = new MapperProjectionFormaCadastramento();
            _mapperProjectionTipoEmissao = new MapperProjectionTipoEmissao();
            _mapperProjectionEspecieTitulo = new MapperProjectionEspecieTitulo();
            _mapperProjectionTipoDistribuicao = new MapperProjectionTipoDistribuicao();
            _mapperProjectionContaAgencia = new MapperProjectionContaAgencia();
        }

        public override IEnumerable<Conta> Map(IEnumerable<object[]> allObjs)
        {
            var lstConta = new List<Conta>();

            // Instructions stay a full list that is handed to each ContaAgencia, while the other
            // related records become lookups keyed by Id, so each reference resolves without
            // scanning.
            var instrucoes = _mapperProjectionInstrucao.Get(allObjs).ToList();
            var bancos = _mapperProjectionBanco.Get(allObjs).ToLookup(b => b.Id);
            var carteiras = _mapperProjectionCarteira.Get(allObjs).ToLookup(c => c.Id);
            var tiposCobranca = _mapperProjectionTipoCobranca.Get(allObjs).ToLookup(c => c.Id);
            var formasPagamento = _mapperProjectionFormaCadastramento.Get(allObjs).ToLookup(f => f.Id);
            var tiposEmissao = _mapperProjectionTipoEmissao.Get(allObjs).ToLookup(e => e.Id);
            var especiesTitulo = _mapperProjectionEspecieTitulo.Get(allObjs).ToLookup(e => e.Id);
            var tiposDistribuicao = _mapperProjectionTipoDistribuicao.Get(allObjs).ToLookup(d => d.Id);

            // A lookup returns an empty sequence for a missing key, so FirstOrDefault passes null
            // for any reference whose record is absent, such as a BancoId with no matching Banco
            // in the rows.
            var contasAgencias = _mapperProjectionContaAgencia.Get(allObjs)
                .Select(contaAgencia => _mapperProjectionContaAgencia.Map(contaAgencia, instrucoes, 
                    bancos[contaAgencia.BancoId].FirstOrDefault(), carteiras[contaAgencia.CarteiraId].FirstOrDefault(),
                    tiposCobranca[contaAgencia.TipoCobrancaId].FirstOrDefault(), formasPagamento[contaAgencia.FormaCadastramentoId].FirstOrDefault(),
                    tiposEmissao[contaAgencia.TipoEmissaoId].FirstOrDefault(), especiesTitulo[contaAgencia.EspecieTituloId].FirstOrDefault(),
                    tiposDistribuicao[contaAgencia.TipoDistribuicaoId].FirstOrDefault()))
                .ToLookup(c => c.Id);

            // Expects the first value of every row to be a Conta, and the cast throws otherwise.
            // Rows sharing an Id collapse to the first such row, in first-seen order.
            var contaGroup = allObjs.GroupBy(x => ((Conta)x[0]).Id)
                .Select(x => x.FirstOrDefault());

            foreach (var objConta in contaGroup)
            {
                var conta = objConta.To<Conta>();

                // Stays null when no assembled ContaAgencia carries this ContaAgenciaId.
                conta.ContaAgencia = contasAgencias[conta.ContaAgenciaId].FirstOrDefault();

                lstConta.Add(conta);
            }

            return lstConta;
        }
    }
}
